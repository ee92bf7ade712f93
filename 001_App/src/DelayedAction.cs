using System;

/// <summary>
/// Another spelling of DelayedTask.
/// </summary>
public static class DelayedAction
{
    public static void Run(Action action, int delay) => DelayedTask.Run(action, delay);
}
