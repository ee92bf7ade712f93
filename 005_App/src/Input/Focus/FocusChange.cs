namespace Input.Focus
{
    /// <summary>
    /// The only defined value is 1, so a value of 0 matches no member.
    /// </summary>
    public enum FocusChange : int
    {
        LostFocus = 1,
    }
}
