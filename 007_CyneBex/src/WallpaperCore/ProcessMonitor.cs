using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WallpaperCore
{
    public static class ProcessMonitor
    {
        public static List<ProcessInfo> GetProcessInfoList()
        {
            return Screen.AllScreens.Select(x => new ProcessInfo(x)).ToList();
        }
    }
}
