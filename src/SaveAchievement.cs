/// <summary>
/// Achievement counters. PowerLevling counts hero upgrades.
/// </summary>
[System.Serializable]
public class SaveAchievement
{
    public int PowerLevling;
}
