namespace CyneBex.Icons
{
    public enum BasicSize
    {
        SIZE_256 = 256,
    }
}
