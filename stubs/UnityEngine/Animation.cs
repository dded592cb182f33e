// Stand-in for Unity's legacy Animation component: it has no clips, so Play has nothing to move.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public void Play() { }
    }
}
