/// <summary>
/// Item kinds; PrefData keys each item's saved count by the value's string form.
/// </summary>
public enum ItemGameType
{
}
