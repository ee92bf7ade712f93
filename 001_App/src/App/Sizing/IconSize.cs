namespace App.Sizing
{
    /// <summary>
    /// The system image list sizes that SHGetImageList takes (SHIL_*).
    /// </summary>
    public enum IconSize
    {
        Large = 0,
        Small = 1,
        ExtraLarge = 2,
        SysSmall = 3,
        Jumbo = 4
    }
}
