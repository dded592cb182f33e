using UnityEngine;

public class GameData : SingletonBind<GameData>
{
    public Sprite[] PlayerSelectIcons;
    public SpriteCache SpriteCache = new SpriteCache();
    private SpecialPackData specialPackData;
    private PlayerLevelData playerLevelData;
    private SaveAchievement saveAchievement;
    private MiniBossData miniBossData;
    private EnemyData enemyData;

    /// <summary>
    /// Mini boss stats per type and level, from Data/MiniBossData.json.
    /// </summary>
    public MiniBossData MiniBossData
    {
        get { return miniBossData ? miniBossData : miniBossData = LoadDataAsset<MiniBossData>("MiniBossData.json"); }
    }

    /// <summary>
    /// Enemy stats per level and type, from Data/EnemyData.json.
    /// </summary>
    public EnemyData EnemyData
    {
        get { return enemyData ? enemyData : enemyData = LoadDataAsset<EnemyData>("EnemyData.json"); }
    }

    public SpecialPackData SpecialPackData
    {
        get { return specialPackData ? specialPackData : specialPackData = LoadDataAsset<SpecialPackData>("SpecialPacks.json"); }
    }

    public PlayerLevelData PlayerLevelData
    {
        get { return playerLevelData ? playerLevelData : playerLevelData = LoadDataAsset<PlayerLevelData>("PlayerLevels.json"); }
    }

    /// <summary>
    /// Achievement counters, read from PlayerPrefs on first use; SaveSetAchievement writes them back.
    /// </summary>
    public static SaveAchievement SaveAchievement
    {
        get
        {
            if (Instance.saveAchievement == null)
            {
                Instance.saveAchievement = new SaveAchievement { PowerLevling = PlayerPrefs.GetInt("PowerLevling") };
            }
            return Instance.saveAchievement;
        }
    }

    public static void SaveSetAchievement()
    {
        PlayerPrefs.SetInt("PowerLevling", SaveAchievement.PowerLevling);
    }

    public static void AddNumSouls(int number)
    {
        PrefData.UpdateSoul(number);
    }

    public static void AddNumGems(int number)
    {
        PrefData.UpdateGem(number);
    }

    public static void AddNumberItem(ItemGameType type, int number)
    {
        PrefData.UpdateItem(type, number);
    }

    /// <summary>
    /// True when the souls cover the price; otherwise the player is told and nothing is spent.
    /// </summary>
    public static bool CheckSoulToBuy(int price, UpgradePage page)
    {
        if (PrefData.GetSoul() >= price) return true;
        NotifyPage.Instance.ShowNotify("Not enough souls!");
        return false;
    }

    public static bool CheckGemToBuy(int price, UpgradePage page)
    {
        if (PrefData.GetGem() >= price) return true;
        NotifyPage.Instance.ShowNotify("Not enough gems!");
        return false;
    }

    public void UnlockPlayer(int id)
    {
        new PlayerData(id).Unlock();
    }

    public PlayerData GetOwnedPlayer(int index)
    {
        return new PlayerData(index);
    }

    /// <summary>
    /// The hero in play: the first hero, owned from the start.
    /// </summary>
    public PlayerData CurrentPlayer
    {
        get { return GetOwnedPlayer(0); }
    }

    /// <summary>
    /// Loads a data asset from the JSON file shipped under Data/ next to the game.
    /// </summary>
    public static T LoadDataAsset<T>(string file) where T : ScriptableObject
    {
        var data = ScriptableObject.CreateInstance<T>();
        JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Data", file)), data);
        return data;
    }
}
