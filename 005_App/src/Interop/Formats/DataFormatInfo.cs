namespace Interop.Formats
{
    /// <summary>
    /// A clipboard format id as the system registered it for a name.
    /// </summary>
    public enum DataFormatInfo : uint
    {
        None = 0,
    }
}
