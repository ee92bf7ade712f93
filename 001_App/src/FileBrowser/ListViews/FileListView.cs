/*
 * Lists the children of a shell item as icon-over-name tiles and follows the selection of an
 * attached FolderTreeView. Setting SourceTree subscribes to its SelectedItemChanged, which runs
 * OnSelected; that asks the tree for the node's ShellItem and passes it to LoadItems. Every tile
 * is recorded in dict_ with its ShellItem, so GetEntry can tell which item a tile stands for.
 * ShowFiles and ShowHidden are read on each load and do not refresh the current list.
 */
using FileBrowser.Models;
using FileBrowser.Nodes;
using FileBrowser.TreeViews;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FileBrowser.ListViews
{
    public class FileListView : System.Windows.Controls.ListView
    {
        /// <summary>
        /// parent tree view
        /// </summary>
        FolderTreeView _TreeView;
        /// <summary>
        /// parent tree view
        /// </summary>
        public FolderTreeView SourceTree 
        { 
            get 
            {
                return this._TreeView; 
            }
            set 
            {
                // Acts only when the tree changes, so assigning the same tree twice does not
                // subscribe twice. The old tree is detached before the new one is attached, which
                // leaves at most one subscription.
                if (value != this._TreeView)
                {
                    // detach
                    if (this._TreeView != null)
                        Detach(this._TreeView);
                    // attach
                    if (value != null)
                        Attach(value);
                    this._TreeView = value;
                }
            }
        }

        /// <summary>
        /// collection of listview item to shell item
        /// </summary>
        readonly Dictionary<System.Windows.Controls.ListViewItem, ShellItem> dict_;
        List<Icon> lstIcon;

        bool _ShowFiles;
        public bool ShowFiles
        {
            get { return _ShowFiles; }
            set { _ShowFiles = value; }
        }
        bool _ShowHiddenFiles;
        public bool ShowHidden
        {
            get { return _ShowHiddenFiles; }
            set { _ShowHiddenFiles = value; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public FileListView()
        {
            dict_ = new Dictionary<System.Windows.Controls.ListViewItem, ShellItem>();
            lstIcon = new List<Icon>();
        }

        void Attach(FolderTreeView a)
        {
            a.SelectedItemChanged += OnSelectedItemChanged;
        }

        void Detach(FolderTreeView a)
        {
            a.SelectedItemChanged -= OnSelectedItemChanged;
        }

        void FixSize(System.Windows.Controls.ListViewItem a) { }

        /// <summary>
        /// return the shell item corresponding to listview item
        /// </summary>
        public ShellItem GetEntry(System.Windows.Controls.ListViewItem a)
        {
            ShellItem path;
            // TryGetValue leaves path null when the tile is unknown, for example a tile removed by
            // an earlier LoadItems, so callers get null rather than an exception.
            dict_.TryGetValue(a, out path);
            return path;
        }

        /// <summary>
        /// fills the listview with the children of the given shell item
        /// </summary>
        public void LoadItems(ShellItem a)
        {
            // clear dictionary before update
            this.Items.Clear();
            // Items and dict_ are cleared together so the dictionary holds only the tiles now
            // shown. Folders are always requested; with ShowFiles true and ShowHidden false, the
            // flags are Folder|File.
            dict_.Clear();
            // ElementState flags
            ElementState flags = ElementState.Folder; // always display folder
            // display file?
            if (ShowFiles)
                flags |= ElementState.File;
            // display hidden files?
            if (ShowHidden)
                flags |= ElementState.Hidden;

            // enumerate the selected folders and fill the listview with them - append them
            foreach (ShellItem path_ in a.EnumerateChildren(flags))
            {
                // display name
                string sName = path_.DisplayName;
                // icon
                ImageSource icon = null;
                Icon winIcon = path_.GetIcon();
                // GetIcon can return null; the Image then has no source and the tile shows only
                // the name.
                if (winIcon != null)
                    icon = BitmapSourceFactory.ToImageSource(winIcon);

                // listview item
                // image on the left, text on the right
                // stack panel
                StackPanel sp = new StackPanel();
                // image
                System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                img.Source = icon;
                // The fixed 32×32 size keeps every tile's icon the same size, whatever size the
                // converted icon has.
                img.Width = 32;
                img.Height = 32;
                img.Margin = new Thickness(0, 5, 0, 0);
                // textblock
                TextBlock textblock = new TextBlock();
                textblock.Text = sName;
                // layout
                sp.Orientation = Orientation.Vertical;
                sp.Children.Add(img);
                sp.Children.Add(textblock);
                // textblock
                textblock.MaxWidth = 80;
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.TextTrimming = TextTrimming.CharacterEllipsis;
                textblock.TextWrapping = TextWrapping.Wrap;
                // Together with MaxWidth 80 and wrapping, the 25-pixel height cap keeps a long
                // name to about one or two lines, and CharacterEllipsis marks the cut. The ToolTip
                // shows the full name.
                textblock.MaxHeight = 25;
                textblock.Margin = new Thickness(5, 5, 5, 5);
                // listview item
                System.Windows.Controls.ListViewItem item = new System.Windows.Controls.ListViewItem() {
                    Content = sp
                };
                // tooltip
                item.ToolTip = sName;
                // add to the dictionary
                dict_[item] = path_;

                // The tile is registered in dict_ before it is added, so GetEntry already works
                // for any tile in Items.
                this.Items.Add(item);

                FixSize(item);
            }
        }

        void OnSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // The as-cast yields null when the selection is cleared or is not a FolderTreeItem,
            // and OnSelected then does nothing.
            FolderTreeItem newClickedNode = e.NewValue as FolderTreeItem;
            OnSelected(newClickedNode);
        }

        /// <summary>
        /// This method is public, so the list can also be loaded for a node without a selection
        /// event. A non-null node requires SourceTree to be set, since it is used without a check.
        /// </summary>
        public void OnSelected(FolderTreeItem newClickedNode)
        {
            if (newClickedNode != null)
            {
                ShellItem selectedPath = SourceTree.GetEntry(newClickedNode);
                // A node that the tree has not registered leaves the current list unchanged.
                if (selectedPath != null)
                    LoadItems(selectedPath);
            }
        }
    }
}
