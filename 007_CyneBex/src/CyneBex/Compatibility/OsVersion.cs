using System;
using System.Runtime.CompilerServices;

namespace CyneBex.Compatibility
{
    /// <summary>
    /// Checks compare Environment.OSVersion, which on .NET Framework reports 6.2 on Windows 8.1 and
    /// 10 unless the app manifest declares support for them. So IsWin8 covers 6.2 and 6.3, and
    /// IsWin10 needs that manifest entry.
    /// </summary>
    public class OsVersion
    {
        /// <summary>
        /// Indicates if the current OS version is Windows 7
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWin7()
            => Environment.OSVersion.Version.Major == 6
            && Environment.OSVersion.Version.Minor == 1;

        /// <summary>
        /// indicates if the current OS version is Windows 8/8.1
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWin8()
        => Environment.OSVersion.Version.Major == 6
        && Environment.OSVersion.Version.Minor >= 2;

        /// <summary>
        /// indicates if the current OS version is Windows 10
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWin10()
        => Environment.OSVersion.Version.Major == 10
        && Environment.OSVersion.Version.Minor == 0;
    }
}
