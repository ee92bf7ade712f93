using System.Runtime.InteropServices;

/// <summary>
/// The strings are inline buffers of 80 and 2048 characters, and longer values are cut off. With no
/// explicit CharSet, they marshal as ANSI.
/// </summary>
public struct ProviderInfo
{
    public System.Guid          ClassId;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
    public string               Name;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=2048)]
    public string              Description;
}
