/*
 * Shows a hosted Windows Forms control as a view inside a shell browser through COM callback
 * interfaces. Resolve receives the browser pointer, parents the control's window into the
 * browser's window, sizes and shows it, adds toolbar buttons and registers an event sink. SetFlags
 * then merges or removes a menu as the activation value changes. Teardown goes through Deactivate,
 * reached from Close, SetFlags(0) or a failed input check, and through Commit, which saves state;
 * the browser references are dropped only after both have run, tracked by two bits of closeState.
 * QueryService returns data objects for all or selected items, and most IComEnumerator members
 * return ErrNotImplemented.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ControlHost
{
    /// <summary>
    /// Hosts a Windows Forms control as the view of a shell folder.
    /// </summary>
    internal class ControlHostSite :
        ComNativeInterop.IShellCallback,
        GuidMapping.IComAggregate,
        IRegistrable,
        PropertyCollections.IComEnumerator
    {
        /// <summary>
        /// The constructor points this control's site field back at this instance, and Deactivate
        /// disposes the control.
        /// </summary>
        internal HostedControls.HostControl HostedControl;

        /// <summary>
        /// Cast from BrowserPointer in Resolve; it is cleared together with BrowserPointer once
        /// closeState reaches 3.
        /// </summary>
        internal ComShell.IBrowserWindow HostObject;

        internal IntPtr BrowserPointer;

        /// <summary>
        /// Copied from the settings passed to Resolve and handed back unchanged by SetOptions.
        /// </summary>
        internal Shell.Points.Coordinates ClientArea;

        internal zr3ZjXTUhMG6UaR0MoJ.AutomationHost Host;

        internal zr3ZjXTUhMG6UaR0MoJ.AutomationHost View => Host;

        internal IntPtr NativeObject => BrowserPointer;

        /// <summary>
        /// Set in Resolve only when the browser object also implements this interface; Deactivate
        /// calls Skip with EventCookie and nulls it, so a second Deactivate does not repeat the
        /// call.
        /// </summary>
        internal Interop.Enumeration.IEnumFormat EventSink;

        internal uint EventCookie;

        /// <summary>
        /// Bit value 1 is set by Deactivate and bit value 2 by Commit; only when both are set
        /// (value 3) are HostObject and BrowserPointer released, whichever of the two runs last.
        /// </summary>
        private uint closeState;

        /// <summary>
        /// Menu created by SetParentWindow for a nonzero state and destroyed for state 0; zero
        /// whenever no menu is merged.
        /// </summary>
        private IntPtr menuHandle;

        /// <summary>
        /// Last flags value applied by SetFlags; 0 means no menu is merged.
        /// </summary>
        private uint activationState;

        /// <summary>
        /// Set to 32512 by the static constructor; used as the first command id of the merged menu
        /// and passed to FillToolbarButtons.
        /// </summary>
        internal static int DefaultCursorId;

        /// <summary>
        /// Creates a new instance of the <see cref="ControlHostSite"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ControlHostSite(zr3ZjXTUhMG6UaR0MoJ.AutomationHost host, HostedControls.HostControl control)
        {
            this.BrowserPointer = IntPtr.Zero;
            this.HostedControl = control;
            this.HostedControl.site = this;
            this.Host = host;
            this.closeState = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.GetHandle(out IntPtr handle)
        {
            // Deactivate disposes the control, so later handle requests get zero instead of
            // touching Handle on a disposed control.
            if (this.HostedControl.IsDisposed)
            {
                handle = IntPtr.Zero;
                return;
            }
            handle = this.HostedControl.Handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.SetEnabled(bool enabled)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComNativeInterop.IShellCallback.Initialize(IntPtr message)
        {
            // The message pointer is passed to the control's ProcessAccelerator and its result is
            // returned unchanged to the caller.
            return this.HostedControl.ProcessAccelerator(message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.SetVisible(bool visible)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.SetFlags(uint flags)
        {
            // Acts only on a change, so SetFlags(1) twice merges the menu once. ResetState first
            // removes any merged menu, so going from 1 to 2 removes and re-creates it; going to 0
            // also tears the view down through Deactivate.
            if (flags != this.activationState)
            {
                this.ResetState();
                if (flags != 0)
                {
                    this.SetParentWindow(flags);
                }
                if (flags == 0)
                {
                    this.Deactivate();
                }

                this.activationState = flags;
            }
        }

        /// <summary>
        /// Clears the activation state and removes the merged menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetState()
        {
            this.activationState = 0;

            // activationState is 0 here, so SetParentWindow takes its removal branch.
            this.SetParentWindow(this.activationState);
        }

        /// <summary>
        /// Adds the view's toolbar buttons to the browser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe void UpdateRegion(uint flags)
        {
            // Only for the Explorer host kind, and only when a first TranslateKeys call with no
            // buffer and a count of 0 returns 0.
            if (this.Host.ViewState.HostKind == ViewHostKinds.ElementKind.Explorer && this.HostObject.TranslateKeys(IntPtr.Zero, 0, 1) == 0)
            {
                int n = this.Host.GetToolbarButtonCount();
                if (n > 0)
                {
                    // The stack buffer lives only for this call; FillToolbarButtons fills it with
                    // DefaultCursorId passed along, and the same pointer goes to TranslateKeys
                    // with count n.
                    ToolbarButtonStructs.ToolbarButtonInfo* s = stackalloc ToolbarButtonStructs.ToolbarButtonInfo[sizeof(ToolbarButtonStructs.ToolbarButtonInfo) * n];
                    this.Host.FillToolbarButtons((IntPtr)(void*)s, (IntPtr)DefaultCursorId);

                    this.HostObject.TranslateKeys((IntPtr)(void*)s, n, 1);
                }
            }
        }

        /// <summary>
        /// Merges the view's menu into the browser, or removes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal unsafe void SetParentWindow(uint state)
        {
            // Other host kinds get no menu changes at all, neither merge nor removal.
            if (this.Host.ViewState.HostKind != ViewHostKinds.ElementKind.Explorer)
            {
                return;
            }

            if (state != 0)
            {
                // Merge order: create an empty menu, let the browser fill it through SetSite, let
                // Host merge its items, then install it with the control's handle.
                this.menuHandle = Interop.NativeMethods.CreateMenu();
                if (this.menuHandle != IntPtr.Zero)
                {
                    DisplayMetricsData.DisplayMetrics widths = default(DisplayMetricsData.DisplayMetrics);
                    this.HostObject.SetSite(this.menuHandle, ref widths);
                    MenuMergeStructs.MenuMergeInfo* item = stackalloc MenuMergeStructs.MenuMergeInfo[sizeof(MenuMergeStructs.MenuMergeInfo)];

                    item->Menu = this.menuHandle;
                    item->IdCmdFirst = (uint)DefaultCursorId;
                    // With IdCmdFirst at 32512, Host's items get command ids 32512 through 32767,
                    // a range of 256 ids.
                    item->IdCmdLast = 32767;
                    item->IndexMenu = 0;

                    this.Host.MergeMenu(item);

                    this.HostObject.SetMenuItems(this.menuHandle, IntPtr.Zero, this.HostedControl.Handle);
                }
            }
            else
            {
                // Removal order: clear the browser's menu items first, then remove and destroy the
                // menu, and zero the handle so a second removal skips the destroy.
                this.HostObject.SetMenuItems(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                if (this.menuHandle != IntPtr.Zero)
                {
                    this.HostObject.RemoveMenus(this.menuHandle);
                    Interop.NativeMethods.DestroyMenu(this.menuHandle);
                    this.menuHandle = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Disconnects from the browser and disposes the hosted control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Deactivate()
        {
            if (this.EventSink != null)
            {
                // The sink is released with the cookie from Resolve before the control is
                // disposed.
                this.EventSink.Skip(this.EventCookie);
                this.EventSink = null;
            }
            // Marks Deactivate as done; the browser references are released here only if Commit
            // has already set bit value 2.
            this.closeState |= 1;
            this.HostedControl.OnDetach();
            this.HostedControl.Dispose();
            if (this.closeState == 3)
            {
                this.HostObject = null;
                this.BrowserPointer = IntPtr.Zero;
            }
            // Host is told the view closed on every call, including the failure path in Resolve.
            this.Host.ViewState.OnViewClosed();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.Reset()
        {
            this.HostedControl.OnReady();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComNativeInterop.IShellCallback.Resolve(IntPtr previousView, ref Shell.Points.Coordinates settings, IntPtr browser, ref RectStructs.AttachOption bounds, ref IntPtr windowHandle)
        {
            this.ClientArea.Horizontal = settings.Horizontal;
            this.ClientArea.Vertical = settings.Vertical;

            // Zeroed first so the failure return below leaves the caller with no window.
            windowHandle = IntPtr.Zero;
            this.BrowserPointer = browser;
            this.HostObject = Marshal.GetObjectForIUnknown(browser) as ComShell.IBrowserWindow;

            Licensing.LicenseChecker.IsValid(this.HostedControl, 6);
            // Kept hidden while its window is created, parented and sized, and shown only once
            // that is done.
            this.HostedControl.Visible = false;
            this.HostedControl.CreateControl();
            IntPtr parent = IntPtr.Zero;
            this.HostObject.GetWindowHandle(out parent);

            // Reparents the control's window into the window the browser reports, then tells Host
            // the window exists.
            Interop.NativeMethods.SetParent(this.HostedControl.Handle, parent);
            this.Host.ViewState.OnWindowCreated(this.HostedControl.Handle);
            // A control that cannot handle input is torn down at once and ErrFail is returned with
            // windowHandle still zero.
            if (this.HostedControl.CanHandleInput() == false)
            {
                this.Deactivate();
                return Interop.NativeMethods.ErrFail;
            }

            windowHandle = this.HostedControl.Handle;
            // Width and height come from the bounds; Left 10 and Right 410 give a width of 400.
            int num = bounds.Right - bounds.Left;
            int num2 = bounds.Bottom - bounds.Top;

            // Reads the style value at index -16, ORs in one bit and writes it back before the
            // window is positioned.
            var windowStyle = (int)Interop.NativeMethods.GetWindowLongValue(this.HostedControl.Handle, -16);
            windowStyle |= 1_073_741_824;
            Interop.NativeMethods.SetWindowLong(this.HostedControl.Handle, -16, windowStyle);
            Interop.NativeMethods.SetWindowPos(this.HostedControl.Handle, 0, 0, 0, num, num2, 23u);

            // SetWindowPos sizes the window at the origin, then the control's own Location moves
            // it to the top-left corner of the bounds.
            this.HostedControl.Location = new Point(bounds.Left, bounds.Top);
            this.HostedControl.Size = new Size(bounds.Right - bounds.Left, bounds.Bottom - bounds.Top);

            this.HostedControl.Show();
            this.UpdateRegion(1);
            // Events are registered only if the browser also implements this interface; the cookie
            // is zeroed first and kept for Deactivate.
            this.EventSink = (object)this.HostObject as Interop.Enumeration.IEnumFormat;
            if (this.EventSink != null)
            {
                this.EventCookie = 0;
                this.EventSink.Next(ref Interop.NativeMethods.ShellGuid06, this, out this.EventCookie);
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.Close()
        {
            this.Deactivate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.SetOptions(ref Shell.Points.Coordinates settings)
        {
            // Returns the area captured by Resolve, not a fresh measurement.
            settings = this.ClientArea;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComNativeInterop.IShellCallback.AddPages(uint a, IntPtr c, int i)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        /// <summary>
        /// Saves the view state of the hosted control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComNativeInterop.IShellCallback.Commit()
        {
            // Marks Commit as done. Any exception while getting or writing the stream is
            // swallowed, and the stream is closed in finally whenever one was obtained.
            this.closeState |= 2;
            Stream stream = (Stream)null;
            try
            {
                stream = this.HostedControl.GetNativeStream(HostedControls.StreamKind.Write);
                if (stream != null)
                {
                    this.HostedControl.SetStream(stream);
                }
            }
            catch
            {
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            // Deactivate then Commit gives 1 then 3, so the references are released here; in the
            // other order, Commit gives 2 and Deactivate releases them.
            if (this.closeState == 3)
            {
                this.HostObject = null;
                this.BrowserPointer = IntPtr.Zero;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComNativeInterop.IShellCallback.Attach(IntPtr item, uint flags)
        {

        }

        /// <summary>
        /// Returns a data object for the selected or all items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComNativeInterop.IShellCallback.QueryService(uint a, ref Guid c, ref IntPtr i)
        {
            // Zeroed so an unknown GUID or a value other than 0 or 1 ends in ErrFail below.
            i = IntPtr.Zero;

            if (c.Equals(Interop.NativeMethods.ShellGuid04))
            {
                if (a == 0)
                {
                    // With a value of 0 every item is used; the branch for 1 below uses only the
                    // selected items and is otherwise the same.
                    ShellIntegration.ShellExtension2[] selectedItems = this.HostedControl.GetColumns(App.Selection.SelectionState.All);
                    foreach (ShellIntegration.ShellExtension2 item in selectedItems)
                    {
                        // Every item gets Host as its ParentLink before the arguments are built.
                        item.ParentLink = this.Host;
                    }
                    TreeEvents.ChildrenEventArgs args = new TreeEvents.ChildrenEventArgs(this.Host, selectedItems);

                    // PrepareDataObject runs before AddFileDescriptors, which receives args.Request and the
                    // items; args.Request is what is handed out below.
                    this.Host.PrepareDataObject(args);
                    this.Host.AddFileDescriptors(args.Request, selectedItems);
                    // The caller receives the COM pointer for args.Request as the data exchange
                    // interface.
                    i = Marshal.GetComInterfaceForObject(args.Request, typeof(Interop.DataTransfer.IDataExchange));
                }
                else if (a == 1)
                {
                    ShellIntegration.ShellExtension2[] selectedItems = this.HostedControl.GetColumns(App.Selection.SelectionState.Selected);
                    foreach (ShellIntegration.ShellExtension2 item in selectedItems)
                    {
                        item.ParentLink = this.Host;
                    }
                    TreeEvents.ChildrenEventArgs args = new TreeEvents.ChildrenEventArgs(this.Host, selectedItems);

                    this.Host.PrepareDataObject(args);
                    this.Host.AddFileDescriptors(args.Request, selectedItems);
                    i = Marshal.GetComInterfaceForObject(args.Request, typeof(Interop.DataTransfer.IDataExchange));
                }
            }
            if (i == IntPtr.Zero)
            {
                // Reached when nothing was produced, leaving the output pointer zero.
                return Interop.NativeMethods.ErrFail;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IRegistrable.Register(IntPtr a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IRegistrable.Unregister(ref IntPtr a)
        {
            // Forwards to Host's GetCurFolder and returns its result.
            return this.Host.GetCurFolder(ref a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IRegistrable.GetId(out Guid a)
        {
            // Forwards to Host's GetFolderClassId.
            return this.Host.GetFolderClassId(out a);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.GetCount(uint* a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.GetAt(uint a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        /// <summary>
        /// Queries the folder object for the requested interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.GetValue(ref Guid a, IntPtr* c)
        {
            // A null output pointer fails; otherwise the output is cleared before the query, so a
            // failed query leaves zero.
            if ((IntPtr)c == IntPtr.Zero)
            {
                return Interop.NativeMethods.ErrFail;
            }
            *c = IntPtr.Zero;

            // GetIUnknownForObject adds a reference, which is released on both paths; on success
            // the queried pointer, with its own reference, goes to the caller.
            IntPtr unknown = Marshal.GetIUnknownForObject(this.Host);
            IntPtr ppv = IntPtr.Zero;
            if (Marshal.QueryInterface(unknown, ref a, out ppv) == 0)
            {
                Marshal.Release(unknown);
                *c = ppv;
                return 0;
            }

            Marshal.Release(unknown);
            return Interop.NativeMethods.ErrFail;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.SetValue(int a, IntPtr c)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.Commit(uint a, int* c)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.Lock(uint a, ref Guid c, IntPtr* i)
        {
            // Returns its own fixed error code rather than ErrNotImplemented like the other
            // members of this interface.
            return -2147023728;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.Unlock(int* a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.Attach(int* a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.Detach(IntPtr a, IntPtr c)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.Next(IntPtr a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.Clone(IntPtr a)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.Reset()
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int PropertyCollections.IComEnumerator.Skip(int a, uint c)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe int PropertyCollections.IComEnumerator.Enumerate(uint a, IntPtr* c, IntPtr i, uint k)
        {
            return Interop.NativeMethods.ErrNotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int GuidMapping.IComAggregate.Map(ref Guid a, ref Guid c, ref IntPtr i)
        {

            // Only when both GUIDs equal the IComEnumerator GUID is this instance returned as that
            // interface; any other pair gets ErrNoInterface.
            if (a.Equals(typeof(PropertyCollections.IComEnumerator).GUID) &&
              c.Equals(typeof(PropertyCollections.IComEnumerator).GUID))
            {
                i = Marshal.GetComInterfaceForObject(this, typeof(PropertyCollections.IComEnumerator));
                return 0;
            }
            return Interop.NativeMethods.ErrNoInterface;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ControlHostSite()
        {
            // Set before any instance exists, so menu merging and toolbar filling always see
            // 32512.
            ControlHostSite.DefaultCursorId = 32512;
        }
    }
}
