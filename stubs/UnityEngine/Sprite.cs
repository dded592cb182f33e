// Stand-in for Unity's Sprite: art is not loaded, a sprite is a named placeholder.
namespace UnityEngine
{
    public class Sprite : Object { }
}
