namespace ShellNotifications
{
    /// <summary>
    /// The SHCNE_* events of SHChangeNotify.
    /// </summary>
    public enum ShellChangeEvent
    {
        Delete = 0x4,
        RemoveDirectory = 0x10,
        UpdateItem = 0x2000,
        AssociationChanged = 0x8000000,
    }
}
