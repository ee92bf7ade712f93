namespace NativeInterop
{
    /// <summary>
    /// CSIDL: a special folder of the shell namespace; None asks for no folder.
    /// </summary>
    public enum PredefinedKey
    {
        None = -1,
        Desktop = 0,
    }
}
