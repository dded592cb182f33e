// Stand-in for Unity's LineRenderer: keeps its points and width multiplier (two points at first, as in Unity).
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = { Vector3.zero, new Vector3(0, 0, 1) };
        [SerializeField] float m_WidthMultiplier = 1f;

        public float widthMultiplier { get { return m_WidthMultiplier; } set { m_WidthMultiplier = value; } }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }
}
