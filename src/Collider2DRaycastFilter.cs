/*
 * Limits UI raycast hits on this RectTransform to points inside its 2D collider, so
 * non-rectangular shapes ignore clicks outside the collider.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Collider2D))]

public class Collider2DRaycastFilter : MonoBehaviour, ICanvasRaycastFilter
{
    Collider2D myCollider;
    RectTransform rectTransform;

    private void Awake()
    {
        myCollider = GetComponent<Collider2D>();
        rectTransform = GetComponent<RectTransform>();
    }

    public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
    {
        Vector3 position = Vector3.zero;
        // Converts the screen point to a world point on the rect's plane; the collider check runs
        // only if that succeeds.
        bool isInside = RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPos, eventCamera, out position);
        if (isInside)
        {
            isInside = myCollider.OverlapPoint(position);
        }
        return isInside;
    }
}
