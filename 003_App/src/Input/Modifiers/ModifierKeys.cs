/*
 * Named modifier key flags with fixed values.
 */
namespace Input.Modifiers
{
    public enum ModifierKeys
    {
        Alt = 1,
        Shift = 4
    }
}
