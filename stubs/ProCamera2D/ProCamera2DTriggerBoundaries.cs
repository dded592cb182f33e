// Stand-in for ProCamera2D's boundaries trigger: the limits a zone sets for the camera.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DTriggerBoundaries : MonoBehaviour
    {
        public float RightBoundary;
    }
}
