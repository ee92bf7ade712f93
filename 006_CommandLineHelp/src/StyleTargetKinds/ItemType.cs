namespace StyleTargetKinds
{
    /// <summary>
    /// Kind of item a style applies to; the menu profiles 1 to 3 are the first three.
    /// </summary>
    public enum ItemType
    {
        Unsupported = 0,
        Folder = 1,
        File = 2,
        Drive = 3,
        BasePad = Folder,
        Effect = File,
    }
}
