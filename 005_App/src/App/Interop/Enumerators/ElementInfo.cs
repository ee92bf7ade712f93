namespace App.Interop.Enumerators
{
    /// <summary>
    /// WTS_ALPHATYPE: whether a thumbnail bitmap carries an alpha channel.
    /// </summary>
    public enum ElementInfo
    {
        Unknown = 0,
        Rgb = 1,
        Argb = 2,
    }
}
