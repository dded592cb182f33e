/// <summary>
/// Serializable map background data, so Unity can store it inside serialized objects.
/// </summary>
[System.Serializable]
public class MapBgData
{
}
