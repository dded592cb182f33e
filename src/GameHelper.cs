using Spine.Unity;
using UnityEngine;

public static class GameHelper
{
    /// <summary>
    /// Duration in seconds of the named animation in the skeleton's data.
    /// </summary>
    public static float GetAnimationLeng(SkeletonAnimation skeletonAnimation, string animationName)
    {
        return skeletonAnimation.Skeleton.Data.FindAnimation(animationName).Duration;
    }

    /// <summary>
    /// Angle in degrees from the x axis to the direction from trans to point.
    /// </summary>
    public static float GetAngle(Transform trans, Vector3 point)
    {
        Vector3 direction = point - trans.position;
        return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    }
}
