// Stand-in for Unity's legacy Animation component: no clips, so a played animation just counts as playing.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [field: System.NonSerialized] public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = true; return true; }
    }
}
