using SessionHub;

namespace Display
{
    internal class ffi8acfCrnAsWrvo4g7
    {
        /// <summary>
        /// Whether this machine holds a registered, unexpired licence.
        /// </summary>
        internal static bool I4G5pdNV4y() => SessionState.ConfigReader.IsRegister();
    }
}
