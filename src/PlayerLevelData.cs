using UnityEngine;

/// <summary>
/// Hero level prices (Data/PlayerLevels.json): price steps in level order, and the sums of damage
/// and HP levels at which each combo level is reached.
/// </summary>
public class PlayerLevelData : ScriptableObject
{
    public PlayerLevelInfo[] Levels;
    public int[] ComboLevels;
}
