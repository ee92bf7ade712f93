using System.Runtime.InteropServices;

/// <summary>
/// The Extent struct is embedded inline, so its layout shifts this one too.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ImageSize
{
    public int Width;
    public int Height;
    public ItemExtent Extent;
}
