// Stand-in for Unity's KeyCode (the keys the game reads, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        RightArrow = 275,
        LeftArrow = 276
    }
}
