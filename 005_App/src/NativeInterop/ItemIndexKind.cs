namespace NativeInterop
{
    /// <summary>
    /// FCW_*: which control window of an Explorer window to ask its browser for.
    /// </summary>
    public enum ItemIndexKind
    {
        Status = 1,
    }
}
