// Stand-in for spine-unity's SkeletonDataAsset: the asset holding a skeleton's data. The host
// gives it placeholder data with SetData (see SkeletonData.cs).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData data = new SkeletonData();

        public void SetData(SkeletonData skeletonData)
        {
            data = skeletonData;
        }

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return data;
        }
    }
}
