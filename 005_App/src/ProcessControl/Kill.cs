/*
 * Terminates the first running process named "explorer", if one exists; any further instances are
 * left running.
 */
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ProcessControl;

public static class Kill
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void KillTargetProcess()
    {
        var target = Process
            .GetProcesses()
            .FirstOrDefault(process => process.ProcessName is "explorer");

        target?.Kill();
    }
}
