/*
 * Hosts a Windows Forms control inside a native parent window through IWindowSite and
 * IWindowHandleProvider, and separately supplies display text through IPropertyReader.
 * PositionWindow keeps the owner connection, sizes and shows the control, and reparents its handle
 * under the owner's window. HideAndDispose reverses that by hiding, detaching and disposing the
 * control, so it has to come last. Most other site members return 0 without acting, and
 * QueryService reports E_NOTIMPL. DisplayNameProvider maps property flags to a text kind and hands
 * the work to a subclass's GetDisplayText, logging any failure and returning an empty string
 * instead.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Groups;
using App.Interop.Connections;
using B4Pw7piG9pKvOCWNeGC;
using bNptsGwe8FRPNMf5yiQ;
using Cf4ew1mt2KmGqHeddXM;
using CyneBex.Resources;
using EpvH8CcDmP6YWPYA82W;
using G310UVHmneBjHNcf60g;
using KfgvkYO1myaXSWlNB9N;
using my85f0FnscLWIKxDrwO;
using nbGTBDcJSCyfEUEvxFT;
using RectStructs;
using Qa1IFJmzgklxriTQUFS;
using S5TOx2wVCrrhsVkLbWO;
using sev8RjHwbZijkSlliIw;
using Styling;
using VQ0BVkObSNt3iRn1gtv;
using WindowInterop;

namespace FormsControlSites
{
    class ControlSite : IWindowSite, IWindowHandleProvider
    {
        /// <summary>
        /// HRESULT returned by QueryService to say that no service is offered.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        private Control control;
        /// <summary>
        /// Set by PositionWindow to the owner passed there; it stays null until that call.
        /// </summary>
        private IConnectionHandle connection;

        public ControlSite(Control control)
        {
            this.control = control;
        }

        int IWindowHandleProvider.GetWindowHandle2(out IntPtr handle)
        {
            // Reading Control.Handle creates the control's native window if it doesn't exist yet,
            // so the caller always gets a real handle.
            handle = control.Handle;

            return 0;
        }

        /// <summary>
        /// Reports success without changing anything, as do the other members here that only return
        /// 0.
        /// </summary>
        int IWindowSite.SetActivated(bool activated)
        {
            return 0;
        }

        int IWindowSite.SetAccelerators(MessageRecord message)
        {
            return 0;
        }

        int IWindowSite.SetModal(bool modal)
        {
            return 0;
        }

        int IWindowSite.SetBorderRequest(IFocusRequest request)
        {
            return 0;
        }

        int IWindowSite.Activate()
        {
            return 0;
        }

        int IWindowSite.PositionWindow([In] [MarshalAs(UnmanagedType.Interface)] IWindowSite site, [In] ref StyleRange range, [In] [MarshalAs(UnmanagedType.Interface)] IConnectionHandle owner, [In] ref AttachOption option, [In] [Out] ref IntPtr handle)
        {
            connection = owner;
            // Position comes from option.X and option.Y and size from its Width() and Height()
            // methods, and both are applied before the window is reparented.
            control.Bounds = new Rectangle(option.X, option.Y, option.Width(), option.Height());
            control.Visible = true;

            // The control's own handle goes back through the ref parameter so the caller learns
            // which child window was attached.
            handle = control.Handle;

            IntPtr parentHandle;

            owner.GetWindowHandle2(out parentHandle);

            // Done last so the control already has its bounds and is visible when it becomes a
            // child of the owner's window.
            NativeMethods.SetParent(handle, parentHandle);

            return 0;
        }

        int IWindowSite.HideAndDispose()
        {
            control.Visible = false;

            // Passing IntPtr.Zero detaches the control from the owner's window before Dispose
            // destroys its handle.
            NativeMethods.SetParent(control.Handle, IntPtr.Zero);

            // After this the field still points to a disposed control, so no member that reads
            // control.Handle should be called again.
            control.Dispose();

            return 0;
        }

        int IWindowSite.GetDefaultRect(ref StyleRange range)
        {
            range = new StyleRange()
            {
                End = 0,
                Start = ItemExtraData.All
            };

            return 0;
        }

        int IWindowSite.TranslateAccelerator(long message, ref IntPtr handle, IntPtr parameter)
        {
            return 0;
        }

        int IWindowSite.Focus2()
        {
            return 0;
        }

        int IWindowSite.InitializeSite(IntPtr handle, ILocaleInfo locale)
        {
            return 0;
        }

        /// <summary>
        /// Nothing is provided, and result is left as the caller passed it.
        /// </summary>
        int IWindowSite.QueryService(IServiceId service, ref Guid riid, ref IntPtr result)
        {
            return E_NOTIMPL;
        }

        int IWindowSite.GetWindowHandle(out IntPtr handle)
        {
            handle = control.Handle;

            return 0;
        }

        int IWindowHandleProvider.SetHelpMode(bool enterMode)
        {
            return 0;
        }
    }
}

namespace SsJqlDescriptors
{
    /// <summary>
    /// Subclasses implement only GetDisplayText; this base turns PropertyName flags into a TextKind
    /// and shields callers from exceptions.
    /// </summary>
    [Group(CategoryKind.Display)]
    public abstract class DisplayNameProvider : IDisplayBase, IPropertyReader
    {
        protected abstract string GetDisplayText(TextKind kind, bool ignoreLayout);

        int IPropertyReader.GetPropertyValue(PropertyName name, out string value)
        {
            // IgnoreDefaultLayout is read on its own and passed through as ignoreLayout, whatever
            // kind is chosen below.
            bool b = name.HasFlag(PropertyName.IgnoreDefaultLayout);
            TextKind s;

            // Flags are tested in the order Details, NamePreferPath, NamePreferUrl, and the first
            // one set wins, so Details plus NamePreferUrl gives TextKind.Name.
            if (name.HasFlag(PropertyName.Details))
            {
                s = TextKind.Name;
            }
            else if (name.HasFlag(PropertyName.NamePreferPath))
            {
                s = TextKind.FileSysPath;
            }
            else if (name.HasFlag(PropertyName.NamePreferUrl))
            {
                s = TextKind.Url;
            }
            else
            {
                s = TextKind.NormalDisplay;
            }

            try
            {
                string n = GetDisplayText(s, b);

                value = n;
            }
            catch (Exception e)
            {
                // A subclass failure is logged and turned into an empty string with a success
                // result, so callers never get an error code.
                Log(Strings.HostingWindow3_41, e);

                value = string.Empty;
            }

            return 0;
        }

        int IPropertyReader.GetPropertyCount(out int count)
        {
            // Reports that this reader exposes no properties.
            count = 0;

            return 0;
        }
    }
}
