/*
 * Wraps a native menu item in DrawItemEventArgs so owner-draw code gets its graphics, font, bounds
 * and state together with the NativeMenuItem itself.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using App.NativeMenus;

namespace OwnerDrawMenu
{
    public class MenuItemDrawArgs : DrawItemEventArgs
    {
        private NativeMenuItem menuItem;

        public NativeMenuItem MenuItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return menuItem;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MenuItemDrawArgs(NativeMenuItem menuItem, Graphics graphics, Font font, Rectangle bounds, DrawItemState state)
            : base(graphics, font, bounds, -1, state)
        {
            this.menuItem = menuItem;
        }
    }
}
