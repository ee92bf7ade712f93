/// <summary>
/// SIGDN: which form of a shell item's name to return.
/// </summary>
public enum ItemLocator : uint
{
    NormalDisplay = 0,
    FileSystemPath = 0x80058000,
}
