namespace ShellNotificationFlags
{
    /// <summary>
    /// The SHCNF_* flags of SHChangeNotify: how the two items are passed and whether the call waits.
    /// </summary>
    public enum ShellChangeEvent
    {
        IdList = 0x0,
        Flush = 0x1000,
    }
}
