using ExtendedFiles;

/// <summary>
/// Refreshes a folder record's state (FileHelper.Refresh).
/// </summary>
public static class ExtendedFileHelper
{
    public static void Refresh(ExtendedFile file) => FileHelper.Refresh(file);

    public static void RefreshState(ExtendedFile file) => Refresh(file);
}
