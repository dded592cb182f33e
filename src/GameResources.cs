/// <summary>
/// Game-wide data assets, loaded once from Data/.
/// </summary>
public class GameResources
{
    public ShopData ShopData = GameData.LoadDataAsset<ShopData>("ShopData.json");
}
