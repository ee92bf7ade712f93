namespace App.Flags.Keys
{
    /// <summary>
    /// Mouse buttons and modifier keys held during a drag (the values of DragDropKeyStates).
    /// </summary>
    [System.Flags]
    public enum DragKeyStates
    {
        None = 0,
        LeftMouseButton = 1,
        RightMouseButton = 2,
        ShiftKey = 4,
        ControlKey = 8,
        MiddleMouseButton = 16,
        AltKey = 32
    }
}
