/*
 * Base user control for content hosted inside a native shell view through a site object assigned
 * from outside this class. Mostly empty virtual hooks let subclasses customise behaviour, while
 * the public helpers forward to the site's view, its host object or its native COM object. WndProc
 * intercepts menu command, owner-draw and menu-selection messages and hands them to the site's
 * view with ids shifted by the site's default cursor id. Most members dereference site without a
 * check, so it must be set before they are called; only GetView and GetComPointer tolerate a null
 * site.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using FileSystemStructs;

namespace HostedControls
{
    public class HostControl : UserControl
    {
        /// <summary>
        /// Not assigned in this class; supplies View, HostObject and NativeObject to the members
        /// below.
        /// </summary>
        internal ControlHost.ControlHostSite site;

        public HostControl()
        {
            InitializeComponent();
        }

        public virtual void OnReady()
        {

        }

        public virtual bool CanHandleInput()
        {
            return true;
        }

        public virtual void OnDetach()
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [Obsolete("Deprecated. Use NSEFolder.OnCommonDialogOKButtonClicked method instead", true)]
        public virtual void OnOkButtonClicked(ViewHostKinds.ElementKind e)
        {

        }

        public zr3ZjXTUhMG6UaR0MoJ.AutomationHost GetView()
        {
            if (site == null)
            {
                return null;
            }

            return site.View;
        }

        public virtual ShellIntegration.ShellExtension2[] GetColumns(App.Selection.SelectionState selection)
        {
            return null;
        }

        public void SetSiteState(Input.Focus.FocusChange pageChangedCode)
        {
            // Only when the host object implements the connection-point interface is Unadvise
            // called, with the page-change code as the second argument; otherwise nothing happens.
            App.Interop.ConnectionPoints.IConnectionPoint notifySink = site.HostObject as App.Interop.ConnectionPoints.IConnectionPoint;
            if (notifySink != null)
            {
                notifySink.Unadvise(site, (uint)pageChangedCode);
            }
        }

        public bool TranslateAccelerator(ShellIntegration.ShellExtension2 page)
        {
            App.Interop.ConnectionPoints.IConnectionPoint notifySink = site.HostObject as App.Interop.ConnectionPoints.IConnectionPoint;
            if (notifySink != null)
            {
                IntPtr pagePtr = page.CreateItemPidl();
                // True when GetConnectionCount for the page's item pidl returns 0; a host object
                // without the interface also gives true.
                return notifySink.GetConnectionCount(site, pagePtr) == 0;
            }
            return true;
        }

        public bool IsActivated()
        {
            App.Interop.ConnectionPoints.IConnectionPoint notifySink = site.HostObject as App.Interop.ConnectionPoints.IConnectionPoint;
            if (notifySink != null)
            {
                // Advise returning 0 counts as activated; a host object without the
                // connection-point interface gives false.
                return notifySink.Advise(site) == 0;
            }
            return false;
        }

        protected override void WndProc(ref Message m)
        {
            // WM_COMMAND: the low word of WParam is the command id.
            if (m.Msg == 0x0111)
            {
                int cmd = Interop.NativeMethods.LoWordOfPointer(m.WParam);
                // Only ids from DefaultCursorId up to 32767 go to the view, as offsets: id
                // DefaultCursorId+3 arrives as 3.
                if (cmd >= ControlHost.ControlHostSite.DefaultCursorId && cmd <= (ushort.MaxValue / 2))
                {
                    site.View.OnMenuCommand(cmd - ControlHost.ControlHostSite.DefaultCursorId);
                }
            }
            else if (m.Msg == 0x002C)
            {
                // WM_MEASUREITEM and WM_DRAWITEM are forwarded only when WParam is zero, which for
                // these messages marks a menu as the sender.
                if (m.WParam == IntPtr.Zero)
                {
                    site.View.HandleMeasureItem(m.LParam, m.WParam);
                }
            }
            else if (m.Msg == 0x002B)
            {
                if (m.WParam == IntPtr.Zero)
                {
                    site.View.HandleDrawItem(m.LParam, m.WParam);
                }
            }
            else if (m.Msg == 0x011F)
            {
                // WM_MENUSELECT: the low word is the item, the high word its flags.
                int key = Interop.NativeMethods.LoWordOfPointer(m.WParam);
                // With flag 16 set, the low word is a position, so the real id is read with
                // GetMenuItemInfo by position (third argument 1, mask 2 for the id) and replaces
                // key.
                if ((Interop.NativeMethods.HiWordOfPointer(m.WParam) & 16) != 0)
                {
                    if (m.LParam == IntPtr.Zero)
                    {
                        // Cannot handle the message since LPARAM is NULL
                        return;
                    }
                    MenuItemInfo info = new MenuItemInfo();
                    info.Size = (uint)Marshal.SizeOf(info);
                    info.Mask = 2u;
                    Interop.NativeMethods.GetMenuItemInfo(m.LParam, (uint)key, 1, ref info);
                    key = (int)info.Id;
                }
                if (key >= ControlHost.ControlHostSite.DefaultCursorId && key <= (ushort.MaxValue / 2))
                {
                    // 2000 bytes hold 1000 UTF-16 characters, matching the length passed to the
                    // view; the text read back becomes the host's title before the buffer is
                    // freed.
                    IntPtr bufPtr = Marshal.AllocCoTaskMem(2000);
                    site.View.OnLinkKeyboardHinting(key - ControlHost.ControlHostSite.DefaultCursorId, bufPtr, 1000);
                    string hint = Marshal.PtrToStringUni(bufPtr);
                    site.HostObject.SetTitle(hint);
                    Marshal.FreeCoTaskMem(bufPtr);
                }
            }
            // Every message, whether intercepted or not, still reaches the base procedure.
            base.WndProc(ref m);
        }

        public virtual bool ProcessTabKey(IntPtr pMsg)
        {
            // Flags is compared with the key-down and key-up codes 0x0100 and 0x0101, and
            // SourceHandle with virtual-key codes.
            MessageRecord structure = (MessageRecord)Marshal.PtrToStructure(pMsg, typeof(MessageRecord));
            if (structure.Flags == 0x0100 || structure.Flags == 0x0101)
            {
                if (((IntPtr)structure.SourceHandle).ToInt32() != 0x09 && ((IntPtr)structure.SourceHandle).ToInt32() != 0x75)
                {
                    // Enter and Backspace are re-sent to the focused window when it is a child of
                    // this control, followed by a WM_CHAR (0x0102) for key-down.
                    if (((IntPtr)structure.SourceHandle).ToInt32() == 0x0D || ((IntPtr)structure.SourceHandle).ToInt32() == 0x08)
                    {
                        IntPtr mgr = Interop.NativeMethods.GetFocus();
                        if (mgr != IntPtr.Zero && Interop.NativeMethods.IsChild(this.Handle, mgr) != 0)
                        {
                            Interop.NativeMethods.SendMessage(mgr, (int)structure.Flags, structure.SourceHandle, structure.TargetHandle);
                            if (structure.Flags == 0x0100)
                            {
                                Interop.NativeMethods.SendMessage(mgr, 0x0102, structure.SourceHandle, structure.TargetHandle);
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    // Tab or F6: key-up is swallowed; key-down moves focus forward, or backward
                    // when exactly Shift is held, without wrapping, and reports handled only if
                    // focus moved.
                    if (structure.Flags != 0x0100)
                    {
                        return true;
                    }
                    if (this.SelectNextControl(this.ActiveControl, (ModifierKeys != Keys.Shift), true, true, false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal int ProcessAccelerator(IntPtr pMsg)
        {
            // Turns ProcessTabKey's answer into a COM-style code: 0 when handled, 1 when not.
            if (!ProcessTabKey(pMsg))
            {
                return 1;
            }
            return 0;
        }

        public IntPtr GetWindowHandle()
        {
            return site.NativeObject;
        }

        public System.IO.Stream GetNativeStream(StreamKind imageType)
        {
            Stream result = null;
            IntPtr ptr = IntPtr.Zero;
            if (site.HostObject != null)
            {
                // The interface comes from NativeObject, not HostObject, and is released after the
                // call; a stream is returned only when GetStateStream returns 0 with a non-null
                // pointer, otherwise null.
                ComShell.IBrowserWindow ext = Marshal.GetObjectForIUnknown(site.NativeObject) as ComShell.IBrowserWindow;
                if (ext != null)
                {
                    if (ext.GetStateStream((uint)imageType, ref ptr) == 0)
                    {
                        if (ptr != IntPtr.Zero)
                        {
                            result = new NativeInterop.ComHandle(ptr);
                        }
                    }
                    Marshal.ReleaseComObject(ext);
                }
            }
            return result;
        }
        public virtual void SetStream(Stream timerStream)
        {

        }

        public IntPtr GetComPointer()
        {
            IntPtr controlSite = IntPtr.Zero;
            if (site != null)
            {
                controlSite = Marshal.GetComInterfaceForObject(site, typeof(ComNativeInterop.IShellCallback));
                Marshal.Release(controlSite);
            }
            return controlSite;
        }

        public void RegisterSite()
        {
            // Passes this control's callback pointer to the host object's IsWindowEnabled, only
            // when both the host object and the pointer are present.
            if (site.HostObject != null)
            {
                IntPtr controlSite = this.GetComPointer();
                if (controlSite != IntPtr.Zero)
                {
                    site.HostObject.IsWindowEnabled(controlSite);
                }
            }
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Name = "HostControl";

            this.ResumeLayout(false);
        }
    }
}
