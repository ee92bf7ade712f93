/*
 * Mirrors a WinForms ToolStripItemCollection into a native menu. Each inserted item gets the next
 * command id and menu position, and drop-downs are filled recursively. Items are kept by command
 * id, by insertion order and by name. This lets a later ClickByIndex or ClickByName call, made
 * after RegisterItems, route back to the matching item's PerformClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FileSystemStructs;
using Interop.Regions;
using LayeredImage;

namespace ToolStripCache
{
    class ToolStripRegistry
    {
        private readonly Dictionary<uint, ToolStripItem> _actions = new Dictionary<uint, ToolStripItem>();

        private readonly List<ToolStripItem> _actionItems = new List<ToolStripItem>();

        private readonly Dictionary<string, ToolStripItem> _namedActions = new Dictionary<string, ToolStripItem>();

        public void Clear()
        {
            _actionItems.Clear();
            _namedActions.Clear();
        }

        public uint RegisterItems(IntPtr hMenu, uint indexMenu, uint indexAction, ToolStripItemCollection items)
        {
            var createAction = indexAction;
            var createMenu = indexMenu;

            foreach (ToolStripItem item in items)
            {
                // Nameless items get a GUID as their name, so every item can be found through
                // ClickByName. This changes the item's Name property.
                if (string.IsNullOrEmpty(item.Name))
                {
                    item.Name = Guid.NewGuid().ToString();
                }

                _namedActions[item.Name] = item;
                // Both maps are filled before the insert. If the insert fails, neither counter
                // advances, so the next item reuses the same id and position and overwrites this
                // id entry.
                _actions[createAction] = item;

                var info = GetInfo(item, createAction);

                if (MenuNativeMethods.InsertMenuItem(hMenu, createMenu, true, ref info))
                {
                    _actionItems.Add(item);

                    createAction++;
                    createMenu++;

                    if (item is ToolStripMenuItem toolstrip && toolstrip.HasDropDownItems)
                    {
                        // A submenu's positions start at 0, but ids keep counting from the
                        // parent's. For example, starting at 100 with items A, B (children B1, B2)
                        // and C gives ids 100, 101, 102, 103 and 104, and the method returns 105.
                        createAction = RegisterItems(info.hSubMenu, 0, createAction, toolstrip.DropDownItems);
                    }
                }
            }

            // Returns the next unused command id, so a caller can keep numbering after this batch.
            return createAction;
        }

        private static MenuItemInfo GetInfo(ToolStripItem action, uint actionIndex)
        {
            var lpmii = new MenuItemInfo();
            lpmii.cbSize = (uint)Marshal.SizeOf(lpmii);
            lpmii.wID = actionIndex;

            if (action is ToolStripMenuItem item)
            {
                FillMenuInfo(ref lpmii, item);
            }
            else if (action is ToolStripSeparator)
            {
                FillSplittInfo(ref lpmii);
            }

            return lpmii;
        }

        private static void FillMenuInfo(ref MenuItemInfo lpmii, ToolStripMenuItem action)
        {
            lpmii.fMask = 451; // MIIM_BITMAP, MIIM_STRING, MIIM_FTYPE, MIIM_ID, MIIM_STATE;
            lpmii.fType = 0; // MFT_STRING

            if (action.HasDropDownItems)
            {
                lpmii.fMask |= 4;// MIIM_SUBMENU

                lpmii.hSubMenu = MenuNativeMethods.LoadPopupMenu();
            }

            lpmii.dwTypeData = action.Text;

            lpmii.fState = (uint)(action.Enabled ? 0 : 3); // MFS_DISABLED

            if (action.Checked)
            {
                // Adds the checked bit on top of either 0 or the disabled value 3.
                lpmii.fState += 8; // MFS_CHECKED
            }

            if (action.Image is Bitmap icon)
            {
                // Only Bitmap images are used. The alpha DIB built from the image's icon handle
                // becomes the menu item's bitmap.
                lpmii.hbmpItem = LayeredWindowRenderer.CreateAlphaBitmap(icon.GetHicon(), icon.Size);
            }
        }

        private static void FillSplittInfo(ref MenuItemInfo lpmii)
        {
            lpmii.fMask = 16; // MIIM_TYPE
            lpmii.fType = 2048; // MFT_SEPARATOR;
        }

        public bool ClickByIndex(int index)
        {
            if (index >= _actionItems.Count)
            {
                return false;
            }

            // The index follows successful inserts depth-first, with each parent before its
            // children. When every insert succeeded, the index equals the command id minus the
            // first indexAction.
            _actionItems[index].PerformClick();

            return true;
        }

        public bool ClickByName(string name)
        {
            if (!_namedActions.TryGetValue(name, out var action))
            {
                return false;
            }

            action.PerformClick();

            return true;
        }
    }
}
