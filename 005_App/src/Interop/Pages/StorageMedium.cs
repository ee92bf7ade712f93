namespace Interop.Pages
{
    /// <summary>
    /// ASSOCDATA: which data value of an association to read.
    /// </summary>
    internal enum StorageMedium
    {
        Msidescriptor = 1,
    }
}
