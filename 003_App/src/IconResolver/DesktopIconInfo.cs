namespace IconResolver
{
    /// <summary>
    /// An icon inside a file ("file,index"), as desktop.ini names it.
    /// </summary>
    public struct DesktopIconInfo
    {
        public string IconPath;

        public int IconIndex;
    }
}
