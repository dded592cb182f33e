/// <summary>
/// An empty class marked serializable so Unity can store it.
/// </summary>
[System.Serializable]
public class ZoneInfor
{
}
