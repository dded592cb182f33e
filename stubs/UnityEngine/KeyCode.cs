// Stand-in for Unity's KeyCode (the keys the game reads, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        RightArrow = 275,
        LeftArrow = 276
    }
}
