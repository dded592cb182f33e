// Stand-in for ProCamera2D's zoom trigger: applies TargetZoom to the camera when triggered.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTriggerZoom : MonoBehaviour
    {
        public float TargetZoom = 1.5f;

        public void TestTrigger(bool force)
        {
            if (ProCamera2D.Instance != null) ProCamera2D.Instance.SetZoom(TargetZoom);
        }
    }
}
