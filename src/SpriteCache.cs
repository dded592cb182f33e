using UnityEngine;

/// <summary>
/// Shared sprites the UI shows, such as the currency icons.
/// </summary>
[System.Serializable]
public class SpriteCache
{
    public Sprite Soul;
    public Sprite Gem;
}
