namespace Interop.ShowModes
{
    /// <summary>
    /// SW_*: how a window started by a menu command is to be shown.
    /// </summary>
    public enum ShowMode
    {
        Hide = 0,
        Normal = 1,
    }
}
