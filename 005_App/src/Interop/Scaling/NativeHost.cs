namespace Interop.Scaling
{
    /// <summary>
    /// SFVM_*: a message the system folder view sends to its callback.
    /// </summary>
    public enum NativeHost : uint
    {
        None = 0,
    }
}
