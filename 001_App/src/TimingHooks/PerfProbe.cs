/*
 * Creates a Stopwatch in the static constructor; Begin, End and AttachWindow have empty bodies, so
 * calling them does nothing.
 */
using System.Diagnostics;
using System.Windows;

namespace TimingHooks;

internal class PerfProbe
{
    private static readonly Stopwatch stopwatch;

    public static void Begin(string? name = null)
    {
    }

    public static void End()
    {
    }

    public static void AttachWindow(ref Window window)
    {
    }

    static PerfProbe()
    {
        stopwatch = new Stopwatch();
    }
}
