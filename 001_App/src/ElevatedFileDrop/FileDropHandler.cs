using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Interop;

namespace ElevatedFileDrop
{
    /// <summary>
    /// Files dropped from Explorer onto a window through WM_DROPFILES, which also reaches a window
    /// that runs elevated once the messages are let through the message filter.
    /// </summary>
    public class FileDropHandler
    {
        private const int WM_DROPFILES = 0x0233;
        private const int WM_COPYDATA = 0x004A;
        private const int WM_COPYGLOBALDATA = 0x0049;
        private const uint MSGFLT_ALLOW = 1;

        [DllImport("ole32.dll")]
        private static extern int RevokeDragDrop(IntPtr hWnd);

        [DllImport("shell32.dll")]
        private static extern void DragAcceptFiles(IntPtr hWnd, bool fAccept);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern uint DragQueryFile(IntPtr hDrop, uint iFile, StringBuilder lpszFile, uint cch);

        [DllImport("shell32.dll")]
        private static extern void DragFinish(IntPtr hDrop);

        [DllImport("user32.dll")]
        private static extern bool ChangeWindowMessageFilterEx(IntPtr hWnd, uint message, uint action, IntPtr pChangeFilterStruct);

        private HwndSource source;
        private EventHandler dragEvent;
        private List<string> files = new List<string>();

        public void BindDragEvent(EventHandler handler) => dragEvent += handler;

        public void RegisterDragWindow(HwndSource hwndSource)
        {
            source = hwndSource;
            source.AddHook(WndProc);
        }

        public void EnableDragAndDrop()
        {
            foreach (int message in new[] { WM_DROPFILES, WM_COPYDATA, WM_COPYGLOBALDATA })
            {
                ChangeWindowMessageFilterEx(source.Handle, (uint)message, MSGFLT_ALLOW, IntPtr.Zero);
            }
            // WPF registered an OLE drop target for the window, which would take Explorer's drag.
            RevokeDragDrop(source.Handle);
            DragAcceptFiles(source.Handle, true);
        }

        public List<string> GetDragDropFiles() => files;

        public void OnWindowClose()
        {
            if (source != null)
            {
                DragAcceptFiles(source.Handle, false);
                source.RemoveHook(WndProc);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_DROPFILES)
            {
                var dropped = new List<string>();
                uint count = DragQueryFile(wParam, 0xFFFFFFFF, null, 0);
                for (uint i = 0; i < count; i++)
                {
                    var name = new StringBuilder((int)DragQueryFile(wParam, i, null, 0) + 1);
                    DragQueryFile(wParam, i, name, (uint)name.Capacity);
                    dropped.Add(name.ToString());
                }
                DragFinish(wParam);
                files = dropped;
                dragEvent?.Invoke(this, EventArgs.Empty);
                handled = true;
            }
            return IntPtr.Zero;
        }
    }
}
