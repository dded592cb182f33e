/// <summary>
/// An enum type that declares no named members.
/// </summary>
public enum SpinType
{
}
