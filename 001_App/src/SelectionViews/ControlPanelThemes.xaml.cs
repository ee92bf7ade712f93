/*
 * Hosts a menu tree bound to its own new MenuEditorViewModel and forwards each tree selection
 * change to that model's SetSelectedMenu.
 */
using GroupItems;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelectionViews
{
    public partial class TreePanel : UserControl
    {
        MenuEditor2.MenuEditorViewModel config;

        public TreePanel()
        {
            InitializeComponent();
            config = new MenuEditor2.MenuEditorViewModel();
            DataContext = config;
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Runs at Background priority, after pending higher-priority work; a selected item
            // that is not a MenuGroup is passed as null.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
            var item = (sender as TreeView).SelectedItem as MenuGroup;
            config.SetSelectedMenu(item);
            }));
        }
    }
}
