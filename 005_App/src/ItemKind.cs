/// <summary>
/// Only the zero value is defined, and it is also the default.
/// </summary>
public enum ItemKind
{
    None = 0,
}
