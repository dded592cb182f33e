// Stand-in for spine-unity's inspector attributes [SpineAnimation] and [SpineEvent] (editor pickers
// for animation and event names; no runtime effect).
namespace Spine.Unity
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SpineAnimation : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SpineEvent : System.Attribute
    {
    }
}
