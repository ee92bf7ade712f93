using System.Collections.Generic;
using ShellNotifications;

namespace CyneBex.Shell
{
    public class ShellUtils
    {
        public static void RefreshIcon(IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                ShellNotifier.RefreshItem(path);
            }
        }
    }
}
