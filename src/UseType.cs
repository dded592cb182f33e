/// <summary>
/// An enum type with no named members declared.
/// </summary>
public enum UseType
{
}
