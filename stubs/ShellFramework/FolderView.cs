// Part of the stand-in for the vendor's namespace-extension framework (see AutomationHost.cs):
// the state of the view that shows a folder, as the framework keeps it for the view host.
using System;
using ViewHostKinds;

namespace zr3ZjXTUhMG6UaR0MoJ
{
    public class FolderView
    {
        /// <summary>
        /// What shows the view.
        /// </summary>
        public ElementKind HostKind;

        /// <summary>
        /// The window of the open view; zero while none is open.
        /// </summary>
        public IntPtr Window;

        /// <summary>
        /// The view's window was created.
        /// </summary>
        public void OnWindowCreated(IntPtr window)
        {
            Window = window;
        }

        /// <summary>
        /// The view was closed.
        /// </summary>
        public void OnViewClosed()
        {
            Window = IntPtr.Zero;
        }
    }
}
