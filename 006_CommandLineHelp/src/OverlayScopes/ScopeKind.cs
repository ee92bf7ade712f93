namespace OverlayScopes
{
    /// <summary>
    /// Overlay scope 0 to 15; 0 takes the overlay away.
    /// </summary>
    public enum ScopeKind
    {
        Icon_Default = 0,
    }
}
