using System.Runtime.InteropServices;

namespace Shell.Points
{
    /// <summary>
    /// FOLDERSETTINGS: the view mode and the folder flags of a shell view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Coordinates
    {
        internal uint Horizontal;
        internal uint Vertical;
    }
}
