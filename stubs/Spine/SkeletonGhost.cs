// Stand-in for spine-unity's SkeletonGhost module (the afterimage trail): only the on/off switch.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonGhost : MonoBehaviour
    {
        public bool ghostingEnabled = true;
    }
}
