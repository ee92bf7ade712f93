namespace Interop.States
{
    /// <summary>
    /// Zero is the only named value, which is also the default for an uninitialised field.
    /// </summary>
    public enum StateFlags : int
    {
        None = 0,
    }
}
