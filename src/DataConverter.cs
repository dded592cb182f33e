/*
 * Maps a player's old level to a new one in two lookups: PlayerDataConverter finds the entry whose
 * id matches, then that entry finds the pair whose oldLevel matches and returns it.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "PlayerDataConverter", menuName = "Datas/RawData/PlayerDataConverter")]
public class PlayerDataConverter : ScriptableObject
{
    public PlayerLevelConverted[] Datas;

    public LevelConverted GetConvertedLevel(int id, int oldLevel)
    {
        var data = System.Array.Find(Datas, i => i.id == id);
        // A missing id gives null here, and GetNewLevel also gives null when no oldLevel matches,
        // so callers must check for null; Array.Find takes only the first match.
        if (data == null) return null;

        return data.GetNewLevel(oldLevel);
    }
}

[System.Serializable]
public class PlayerLevelConverted
{
    public int id;
    public LevelConverted[] levels;

    public LevelConverted GetNewLevel(int oldLevel)
    {
        return System.Array.Find(levels, i => i.oldLevel == oldLevel);
    }
}

[System.Serializable]
public class LevelConverted
{
    public int oldLevel;
    public int newLevel;
}
