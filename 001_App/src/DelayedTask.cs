using System;
using System.Threading.Tasks;

/// <summary>
/// Runs an action on a pool thread after a delay in milliseconds.
/// </summary>
public static class DelayedTask
{
    public static void Run(Action action, int delay)
    {
        Task.Delay(delay).ContinueWith(t => action());
    }
}
