namespace CyneBex.Common
{
    /// <summary>
    /// A file holding icons and the index of one of them.
    /// </summary>
    public struct IconLocation
    {
        public string resourcePath;
        public int resourceIndex;
    }
}
