// Stand-in for Super Tilemap Editor's tilemap (CreativeSpore.SuperTilemapEditor.STETilemap): the
// grid extent of the placed tiles; the host sets MinGridX/MaxGridX.
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public class STETilemap : MonoBehaviour
    {
        public int MinGridX, MaxGridX;

        /// <summary>Width in tiles, from the leftmost to the rightmost column.</summary>
        public int GridWidth { get { return MaxGridX - MinGridX + 1; } }
    }
}
