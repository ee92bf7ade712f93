using System.Diagnostics;

namespace DebuggerDetection
{
    public class RuntimeMode
    {
        /// <summary>
        /// Whether the program runs under a debugger.
        /// </summary>
        public static bool IsDebuggerAttached() => Debugger.IsAttached;
    }
}
