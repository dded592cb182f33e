/// <summary>
/// An empty class marked serializable for Unity's serialization.
/// </summary>
[System.Serializable]
public class WeaponData
{
}
