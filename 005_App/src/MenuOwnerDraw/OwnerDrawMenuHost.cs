/*
 * Serves shell context-menu calls for _parentFolder and turns them into events raised on it. The
 * calls arrive through three interfaces whose members all forward to four public virtual methods.
 * MeasureMenuLayout builds the item list for the menu and raises the query event, and CopyItemData
 * writes an item's tooltip or text into the caller's buffer. ReadMenuItemInfo resolves the invoked
 * item and raises the invoke event, and HandleMenuMessage dispatches measure, draw and select
 * window messages. Every method after MeasureMenuLayout reads the _comFactory it creates, so it
 * must run first.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MenuOwnerDraw
{
    /// <summary>
    /// Because every interface member forwards to one of the four public virtual methods, a
    /// subclass overriding those changes the behaviour for all three interfaces at once.
    /// </summary>
    public class OwnerDrawMenuHost : ComMenus.IBlockReader, IBlockStream, RenderInterop.IMenuOwnerDrawEx
    {
        /// <summary>
        /// Bits tested in CopyItemData's flags: help text versus item text, and Unicode versus ANSI
        /// output.
        /// </summary>
        private const int GCS_HELPTEXT = 0x1;
        private const int GCS_UNICODE = 0x4;

        /// <summary>
        /// Window messages handled by HandleMenuMessage; any other message returns 0.
        /// </summary>
        private const int WM_DRAWITEM = 0x002B;
        private const int WM_MEASUREITEM = 0x002C;
        private const int WM_MENUSELECT = 0x0117;

        /// <summary>
        /// Receives every event this host raises and is also passed to the license check.
        /// </summary>
        zr3ZjXTUhMG6UaR0MoJ.AutomationHost _parentFolder;
        /// <summary>
        /// Never null after construction; passed unchanged into the query and invoke event args.
        /// </summary>
        ShellIntegration.ShellExtension2[] _children;
        /// <summary>
        /// Null until MeasureMenuLayout runs, and replaced on each later call; the item lookups in
        /// the other methods depend on it.
        /// </summary>
        NativeItems.NativeItemList _comFactory;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal OwnerDrawMenuHost(zr3ZjXTUhMG6UaR0MoJ.AutomationHost parentFolder, ShellIntegration.ShellExtension2[] children)
        {
            _parentFolder = parentFolder;
            _children = children;
            // A null array becomes empty, so event args always receive an array.
            if (_children == null)
            {
                _children = new ShellIntegration.ShellExtension2[0];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int CopyItemData(IntPtr idCmd, int flags, nint reserved, nint buffer, int bufferLength)
        {
            try
            {
                // Both branches look up the item by idCmd as an int, then write the tooltip or the
                // text.
                if ((flags & GCS_HELPTEXT) == GCS_HELPTEXT)
                {
                    App.NativeMenus.NativeMenuItem mi = _comFactory.ItemInfo.GetItemByOffset(idCmd.ToInt32());

                    // When no item matches, nothing is written and 0 is still returned.
                    if (mi != null)
                    {
                        if ((flags & GCS_UNICODE) == GCS_UNICODE)
                        {
                            // bufferLength counts characters, so the Unicode byte size is doubled:
                            // 260 characters give 520 bytes, while ANSI passes 260 as is.
                            Interop.NativeMethods.WriteUnicodeString(mi.ToolTip, buffer, (uint)(bufferLength * 2));
                        }
                        else
                        {
                            Interop.NativeMethods.WriteAnsiString(mi.ToolTip, buffer, (uint)bufferLength);
                        }
                    }
                }
                else
                {
                    App.NativeMenus.NativeMenuItem mi = _comFactory.ItemInfo.GetItemByOffset(idCmd.ToInt32());

                    if (mi != null)
                    {
                        if ((flags & GCS_UNICODE) == GCS_UNICODE)
                        {
                            Interop.NativeMethods.WriteUnicodeString(mi.Text, buffer, (uint)(bufferLength * 2));
                        }
                        else
                        {
                            Interop.NativeMethods.WriteAnsiString(mi.Text, buffer, (uint)bufferLength);
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including _comFactory still being null, returns 1.
                return 1;
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComMenus.IBlockReader.ReadBlock(nint idCmd, int flags, nint reserved, nint buffer, int bufferLength)
        {
            return CopyItemData(idCmd, flags, reserved, buffer, bufferLength);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual unsafe int ReadMenuItemInfo(nint info)
        {
            Shell.Metrics.LayoutMetrics* ici = (Shell.Metrics.LayoutMetrics*)((IntPtr)info).ToPointer();
            // Runs outside the try, so an exception here reaches the caller instead of becoming 1.
            Licensing.LicenseChecker.IsValid(_parentFolder, 6);
            try
            {
                App.NativeMenus.NativeMenuItem item = null;
                MenuDrawing.MenuDrawEventArgs p;
                // Top with a zero high word is a numeric offset (e.g. 3); any larger value is read
                // as a pointer to an ANSI verb string.
                if (Interop.NativeMethods.HiWordOfPointer(ici->Top) != 0)
                {
                    string verb = Marshal.PtrToStringAnsi(ici->Top);
                    // A verb builds a new item with the verb in all three string slots and index
                    // -1.
                    item = new App.NativeMenus.NativeMenuItem(null, verb, verb, verb, -1);
                }
                else
                {
                    int offset = ((IntPtr)ici->Top).ToInt32();
                    item = _comFactory.ItemInfo.GetItemByOffset(offset);
                }

                // item may be null when the offset matches nothing; Left, Columns and Origin
                // become handle, show mode and item state.
                p = new MenuDrawing.MenuDrawEventArgs(item, _children, ici->Left, (Interop.ShowModes.ShowMode)ici->Columns, ici->Origin);
                _parentFolder.RaiseInvoke(p);
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComMenus.IBlockReader.Commit(nint info)
        {
            return ReadMenuItemInfo(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int MeasureMenuLayout(nint hMenu, int indexMenu, int idCmdFirst, int idCmdLast, uint flags)
        {
            try
            {
                // A fresh list is bound to this hMenu and idCmdFirst on every call.
                _comFactory = new NativeItems.NativeItemList(hMenu, idCmdFirst);

                // The last argument is the number of ids available, e.g. idCmdFirst 100 and
                // idCmdLast 199 give 100.
                Nodes2.NodeEventArgs p = new Nodes2.NodeEventArgs(_comFactory, _children, (Interop.ModeFlags.ModeFlag)(int)flags, indexMenu, idCmdLast - idCmdFirst + 1);
                _parentFolder.RaiseQueryMenu(p);

                // Rejects layouts whose next id plus p.Position passes idCmdLast; the exception is
                // caught below and turned into ErrFail.
                if (_comFactory.ItemInfo.NextId + p.Position > idCmdLast)
                {
                    throw new InvalidOperationException(ResourceStrings.StringLookup.GetString(36498));
                }

                // Count of ids used, e.g. BaseId 100, NextId 105 and Position 0 return 5.
                return _comFactory.ItemInfo.NextId - _comFactory.ItemInfo.BaseId + p.Position;
            }
            catch
            {
                return Interop.NativeMethods.ErrFail;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int ComMenus.IBlockReader.CopyBlock(nint hMenu, int indexMenu, int idCmdFirst, int idCmdLast, uint flags)
        {
            return MeasureMenuLayout(hMenu, indexMenu, idCmdFirst, idCmdLast, flags);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IBlockStream.ReadBlock(nint idCmd, int flags, nint reserved, nint buffer, int bufferLength)
        {
            return CopyItemData(idCmd, flags, reserved, buffer, bufferLength);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IBlockStream.Commit(nint info)
        {
            return ReadMenuItemInfo(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IBlockStream.CopyBlock(nint hMenu, int indexMenu, int idCmdFirst, int idCmdLast, uint flags)
        {
            return MeasureMenuLayout(hMenu, indexMenu, idCmdFirst, idCmdLast, flags);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnDrawItem(nint wparam, nint lparam)
        {
            // Buffer is used as the device context, Depth as the item id, Icon as the item
            // rectangle and Layer as the draw state.
            App.Native.Frames.NativeFrameHeader dis = (App.Native.Frames.NativeFrameHeader)Marshal.PtrToStructure(lparam, typeof(App.Native.Frames.NativeFrameHeader));

            Graphics g = Graphics.FromHdc(dis.Buffer);
            try
            {
                OwnerDrawMenu.MenuItemDrawArgs p = new OwnerDrawMenu.MenuItemDrawArgs(_comFactory.ItemInfo.GetItemById(dis.Depth), g, SystemInformation.MenuFont, Rectangle.FromLTRB(dis.Icon.Left, dis.Icon.Top, dis.Icon.Right, dis.Icon.Bottom), (DrawItemState)dis.Layer);

                // The Graphics is disposed in finally, but an exception from the handler is not
                // caught here and propagates.
                _parentFolder.RaiseDrawItem(p);
            }
            finally
            {
                g.Dispose();
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnMeasureItem(nint wparam, nint lparam)
        {
            try
            {
                Shell.Bounds.Bounds2 mis = (Shell.Bounds.Bounds2)Marshal.PtrToStructure(lparam, typeof(Shell.Bounds.Bounds2));

                // A Graphics over the screen DC lets handlers measure text; it is disposed before
                // the DC is released.
                nint desktopDC = Interop.NativeMethods.GetDC(IntPtr.Zero);
                Graphics graphics = Graphics.FromHdc(desktopDC);
                MenuRendering.MenuItemMeasureEventArgs l = new MenuRendering.MenuItemMeasureEventArgs(_comFactory.ItemInfo.GetItemById(mis.Width), graphics, mis.Height, mis.Depth);
                try
                {
                    _parentFolder.RaiseMeasureItem(l);
                }
                finally
                {
                    graphics.Dispose();
                }
                Interop.NativeMethods.ReleaseDC(IntPtr.Zero, desktopDC);

                // The handler's results are stored crosswise: Depth gets the height and Height the
                // width, matching how they were passed in.
                mis.Depth = l.ItemHeight;
                mis.Height = l.ItemWidth;

                // Copies the updated struct back into the caller's memory.
                Marshal.StructureToPtr(mis, lparam, false);
            }
            catch
            {
            }
            // Exceptions are swallowed, so a failure before the write-back leaves the caller's
            // struct unchanged, and 0 is returned either way.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int HandleMenuMessage(int msg, nint wParam, nint lParam)
        {
            switch (msg)
            {
                case WM_MEASUREITEM:
                    return OnMeasureItem(wParam, lParam);
                case WM_DRAWITEM:
                    return OnDrawItem(wParam, lParam);
                case WM_MENUSELECT:
                    return OnMenuSelect(wParam, lParam);
                default:
                    return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IBlockStream.WriteBlock(int msg, nint wParam, nint lParam)
        {
            return HandleMenuMessage(msg, wParam, lParam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int RenderInterop.IMenuOwnerDrawEx.Draw(int msg, nint wParam, nint lParam)
        {
            return HandleMenuMessage(msg, wParam, lParam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int RenderInterop.IMenuOwnerDrawEx.Update(int msg, nint wParam, nint lParam, nint plResult)
        {
            // plResult is ignored; only the message result is returned.
            return HandleMenuMessage(msg, wParam, lParam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int RenderInterop.IMenuOwnerDrawEx.Move(nint idCmd, int flags, nint reserved, nint buffer, int bufferLength)
        {
            return CopyItemData(idCmd, flags, reserved, buffer, bufferLength);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int RenderInterop.IMenuOwnerDrawEx.Release(nint info)
        {
            return ReadMenuItemInfo(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int RenderInterop.IMenuOwnerDrawEx.Create(nint hMenu, int indexMenu, int idCmdFirst, int idCmdLast, uint flags)
        {
            return MeasureMenuLayout(hMenu, indexMenu, idCmdFirst, idCmdLast, flags);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int OnMenuSelect(nint a, nint c)
        {
            try
            {
                // Looks the item up by wParam and raises the select event only when one is found;
                // errors are swallowed and 0 is returned.
                App.NativeMenus.NativeMenuItem mi = _comFactory.ItemInfo.FindItem(a);

                if (mi != null)
                {
                    _parentFolder.RaiseMenuSelect(mi);
                }
            }
            catch
            {
            }

            return 0;
        }
    }
}
