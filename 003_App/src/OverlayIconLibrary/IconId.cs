namespace OverlayIconLibrary
{
    /// <summary>
    /// Overlay icon number: 1 to 15 name the overlays of the icon library, None none.
    /// </summary>
    public enum IconId
    {
        None
    }
}
