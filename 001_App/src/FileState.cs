/// <summary>
/// What a record's path is on disk now (set by FileHelper.Refresh), as the record pages show it.
/// </summary>
public enum FileState
{
    Unknown,
    Directory,
    File,
    Drive,
    File_Not_Exit,
    File_Sys_Normal,
    File_Normal,
    File_Update
}
