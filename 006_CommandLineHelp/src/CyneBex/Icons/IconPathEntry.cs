namespace CyneBex.Icons
{
    /// <summary>
    /// An icon source: a file and the index of the icon in it.
    /// </summary>
    public struct IconPathEntry
    {
        public string FilePath;

        public int IconIndex;

        public IconPathEntry(string filePath, int iconIndex)
        {
            FilePath = filePath;
            IconIndex = iconIndex;
        }
    }
}
