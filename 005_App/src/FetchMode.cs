using System;

/// <summary>
/// The SHCONTF_* flags of IShellFolder.EnumObjects.
/// </summary>
[Flags]
public enum FetchMode
{
    Folders = 0x20,
    NonFolders = 0x40,
}
