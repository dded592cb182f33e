/// <summary>
/// An empty class that Unity can serialize as a field.
/// </summary>
[System.Serializable]
public class SceneInfor
{
}
