/*
 * Moves a Spine transform constraint's target bone sideways while arrow keys are held.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class TestLaserAnim : MonoBehaviour
{
    public SkeletonAnimation Ani;
    public TransformConstraint Laser;
    
    void Start() {
        Laser = Ani.Skeleton.FindTransformConstraint("bone3");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow)) {
            // Each held frame shifts the target 0.1 along local x; both arrows together cancel
            // out.
            Laser.Target.SetPosition(Laser.Target.GetLocalPosition() + new Vector2(0.1f, 0f));
        }
        if (Input.GetKey(KeyCode.RightArrow)) {
            Laser.Target.SetPosition(Laser.Target.GetLocalPosition() + new Vector2(-0.1f, 0f));
        }
    } 
}
