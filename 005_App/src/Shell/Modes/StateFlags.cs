namespace Shell.Modes
{
    /// <summary>
    /// Where an item's icon comes from: a file path with an index (Path is the same as StockIcon),
    /// a resource string, an embedded resource of this assembly, an index into this module or the
    /// system image list index of a file.
    /// </summary>
    public enum StateFlags
    {
        None = 0,
        StockIcon = 1,
        Path = StockIcon,
        Resource = 2,
        EmbeddedResource = 3,
        ModuleIndex = 4,
        ModuleFile = 5,
    }
}
