using System;

/// <summary>
/// Marks a public static command method of CommandRegistry with the key its hotkey is bound by.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class CommandAttribute : Attribute
{
    public CommandAttribute(string key)
    {
        Params = key;
    }

    public string Params { get; }
}
