// Stand-in for Unity's RectTransform (replaces the Transform of a UI object) and RectTransformUtility.
namespace UnityEngine
{
    public class RectTransform : Transform { }

    public static class RectTransformUtility
    {
        /// <summary>The screen point on the rect's plane in world space: through the camera, or the
        /// pixel position itself when there is none (an overlay canvas). Always hits the flat plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            float z = rect.position.z;
            worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, z)
                : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z - cam.transform.position.z));
            return true;
        }
    }

    /// <summary>Lets a UI element decide whether a screen point hits it.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }
}
