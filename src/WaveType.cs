/// <summary>
/// Two kinds of wave: Normal has the value 0 and Time has the value 1.
/// </summary>
public enum WaveType
{
    Normal,
    Time
}
