namespace ActionAvailability
{
    /// <summary>
    /// Whether an action is offered for the selected items.
    /// </summary>
    public enum ItemState
    {
        Enabled = 0,
        Disabled = 1,
        Hidden = 2,
    }
}
