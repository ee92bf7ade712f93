namespace App.Io
{
    /// <summary>
    /// What a licence covers. The value of each kind is its position in a licence flags string
    /// ('1' = covered), in the order the registration panel lists them.
    /// </summary>
    public enum EntryKind
    {
        File = 0,
        Directory = 1,
        Drive = 2,
        Overlay = 3,
        OverlayIcon = Overlay,
        Valid = 4
    }
}
