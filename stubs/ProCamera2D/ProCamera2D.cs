// Stand-in for ProCamera2D's camera component (Com.LuisPedroFonseca.ProCamera2D): holds the zoom
// the trigger zones apply and sizes its orthographic camera by it.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;
        public static ProCamera2D Instance { get { if (instance == null) instance = FindObjectOfType<ProCamera2D>(); return instance; } }

        float startSize;
        public float Zoom { get; private set; } = 1;

        void Awake()
        {
            instance = this;
            var cam = GetComponent<Camera>();
            if (cam != null) startSize = cam.orthographicSize;
        }

        /// <summary>Zooms in by the factor: the camera shows 1/zoom of its starting size.</summary>
        public void SetZoom(float zoom)
        {
            Zoom = zoom;
            var cam = GetComponent<Camera>();
            if (cam != null) cam.orthographicSize = startSize / zoom;
        }
    }
}
