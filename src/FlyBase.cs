/*
 * Base for flying actors that face left or right by mirroring a child transform's scale, with both
 * the normal and mirrored scales cached in Awake.
 */
using UnityEngine;

public class FlyBase : MonoBehaviour {
    public bool CanMoveLeft;
    public bool CanMoveRight;
    public bool IsFacingLeft;
    public float MoveSpeed;
    public Transform AnimTrans;

    Vector3 _defaultScale;
    Vector3 _invertScale;

    public virtual void Awake() {
        if (AnimTrans == null)
            AnimTrans = transform.GetChild(0);
        // Both scales are captured once here, so other scale changes to AnimTrans are undone by
        // the next facing call. With no AnimTrans and no children, GetChild(0) throws.
        _defaultScale = AnimTrans.localScale;
        _invertScale = _defaultScale;
        _invertScale.x = -_invertScale.x;
    }

    public virtual void Start() {

    }

    public void ResetFacing() {
        AnimTrans.localScale = _defaultScale;
        IsFacingLeft = false;
    }

    public void SetFacingLeft() {
        AnimTrans.localScale = _invertScale;
        IsFacingLeft = true;
    }

    public void SetFacingRight() {
        AnimTrans.localScale = _defaultScale;
        IsFacingLeft = false;
    }
}
