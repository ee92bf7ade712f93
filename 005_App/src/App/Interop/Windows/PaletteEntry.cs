namespace App.Interop.Windows
{
    /// <summary>
    /// FDAP: where an added place goes in a file dialog's list.
    /// </summary>
    public enum PaletteEntry
    {
        Bottom = 0,
        Top = 1,
    }
}
