// Stand-in for ProCamera2D's numeric boundaries extension: the camera's limits in world units.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float LeftBoundary, RightBoundary, TopBoundary, BottomBoundary;
    }
}
