using System.Diagnostics;
using System.Linq;

namespace DebugSupport
{
    public static class DebugSettings
    {
        /// <summary>
        /// True for a debug build of this library.
        /// </summary>
        public static bool IsThisDebug()
        {
            return typeof(DebugSettings).Assembly.GetCustomAttributes(typeof(DebuggableAttribute), false).OfType<DebuggableAttribute>().Any(a => a.IsJITTrackingEnabled);
        }
    }
}
