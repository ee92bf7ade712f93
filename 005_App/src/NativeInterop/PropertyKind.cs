namespace NativeInterop
{
    /// <summary>
    /// SFVM_*: a message to the system folder view about one item.
    /// </summary>
    public enum PropertyKind
    {
        AddObject = 3,
        RemoveObject = 6,
        UpdateObject = 7,
    }
}
