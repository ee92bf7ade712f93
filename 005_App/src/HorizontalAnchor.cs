/// <summary>
/// The values are not contiguous. Right is 2, so keep the number when passing it to native code.
/// </summary>
public enum HorizontalAnchor
{
    Left = 0,
    Right = 2
}
