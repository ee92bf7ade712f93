namespace CyneBex.Common
{
    /// <summary>
    /// What a menu or a preview is built for. Callers use several names for the same kind.
    /// </summary>
    public enum TargetKind
    {
        None = 0,
        File = 1,
        Directory = 2,
        Drive = 3,
        ExplorerBackground = 4,
        Mixed = File,
        AllFilesAndFolders = File,
        Folder = Directory,
        System = Drive
    }
}
