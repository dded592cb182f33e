// Stand-in for Unity's TextAnchor (where text sits in its rectangle).
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        LowerRight = 8
    }
}
