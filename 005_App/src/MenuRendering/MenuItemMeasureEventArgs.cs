/*
 * Measure-item event data that also carries the native menu item being measured.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MenuRendering
{
    public class MenuItemMeasureEventArgs : MeasureItemEventArgs
    {
        private App.NativeMenus.NativeMenuItem menuItem;
        public App.NativeMenus.NativeMenuItem MenuItem { get { return menuItem; } }

        internal MenuItemMeasureEventArgs(App.NativeMenus.NativeMenuItem menuItem, Graphics graphics, int itemWidth, int itemHeight)
            : base(graphics, -1, itemHeight)
        {
            this.menuItem = menuItem;
            // The base receives index -1 and only the height, so the width is set afterwards
            // through ItemWidth.
            this.ItemWidth = itemWidth;
        }
    }
}
