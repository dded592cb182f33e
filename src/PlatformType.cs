/// <summary>
/// Platform kinds, an enum whose values are referenced by this type.
/// </summary>
public enum PlatformType
{
}
