using System.Drawing;
using System.Windows.Forms;
using MenuEntries;
using ShellModel;

namespace PopupMenus
{
    /// <summary>
    /// Shows a menu model as a popup menu; a clicked entry gets the model's paths.
    /// </summary>
    internal class MenuPopup
    {
        private readonly MenuModel menu;

        internal MenuPopup(MenuModel menu)
        {
            this.menu = menu;
        }

        internal void Show(Point point)
        {
            var strip = new ContextMenuStrip();
            foreach (MenuEntry entry in menu.Menus)
            {
                var item = new ToolStripMenuItem(entry.Name);
                item.Click += (s, e) => entry.GetClickHandler()?.Invoke(menu.Path);
                strip.Items.Add(item);
            }
            strip.Closed += (s, e) => strip.Dispose();
            strip.Show(point);
        }
    }
}
