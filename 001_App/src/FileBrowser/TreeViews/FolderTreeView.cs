using FileBrowser.Models;
using FileBrowser.Nodes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.CompilerServices;


namespace FileBrowser.TreeViews
{
    /// <summary>
    /// Folder tree whose nodes are created lazily: a node's children are built only when it is
    /// expanded. dict_ keeps every node created so far, mapped to its ShellItem.
    /// </summary>
    public class FolderTreeView : System.Windows.Controls.TreeView
    {
        /// <summary>
        /// dict tree view item <=>shell item
        /// </summary>
        readonly Dictionary<FolderTreeItem, ShellItem> dict_;

        bool _ShowFolder;
        public bool ShowFolders
        {
            get { return _ShowFolder; }
            set { _ShowFolder = value; }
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
        public FolderTreeView()
        {
            dict_ = new Dictionary<FolderTreeItem, ShellItem>();

            // populate tree view nodes
            Loaded += OnLoaded;
        }

        /// <summary>
        /// on load
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Built on Loaded and not in the constructor, because CreateTreeViewItem needs the
            // hosting Window to look up the item style.
            PopulateTreeView();
        }

        /// <summary>
        /// populate 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void PopulateTreeView()
        {
            // ShellItem
            ShellItem rootNode = ShellItem.GetInstance();
            // convert shell item to tree view item
            var treeViewItem = CreateTreeViewItem(rootNode);
            this.Items.Add(treeViewItem);
            FixSize(treeViewItem);
            // The root gets no Expanded handler, so its children are loaded here directly. Setting
            // IsExpanded afterwards only shows them.
            ExpandSourceNode(new RoutedEventArgs(null, treeViewItem));
            // expand the root node
            treeViewItem.IsExpanded = true;
            // and select it
            treeViewItem.IsSelected = true;
        }

        void OnExpanded(object sender, RoutedEventArgs e)
        {
            ExpandSourceNode(e);
        }

        void FixSize(FolderTreeItem a) { }

        /// <summary>
        /// Search a node with the specified path. If the path is not
        /// found, NULL is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FolderTreeItem FindNodeByPath(string a)
        {
            foreach (var x in dict_)
            {
                ShellItem b = x.Value;
                // Linear scan over every node created so far, using an exact case-sensitive
                // comparison. The first match wins.
                if (b.Path.Equals(a))
                    return x.Key;
            }
            return null;
        }

        public FolderTreeItem FindNodeByEntry(ShellItem a)
        {
            foreach (var item in dict_)
            {
                ShellItem path_ = item.Value;
                if (path_.Path.Equals(a.Path))
                    return item.Key;
            }
            return null;
        }

        /// <summary>
        /// returns the shell item corresponding to the given tree view item
        /// </summary>
        public ShellItem GetEntry(FolderTreeItem a)
        {
            ShellItem path_;
            // Null when the node was not created by this tree.
            if (dict_.TryGetValue(a, out path_))
                return path_;
            return null;
        }

        protected void ExpandSourceNode(RoutedEventArgs e)
        {
            // item
            FolderTreeItem item = e.Source as FolderTreeItem;
            // Source is used rather than sender because Expanded is a routed event that bubbles to
            // ancestor handlers. Each of those handlers then reloads the node that actually
            // expanded.
            LoadChildren(item);
        }


        public void LoadChildren(FolderTreeItem curItem)
        {
            // clean all nodes
            UnregisterItems(curItem.Items);
            curItem.Items.Clear();
            // get path
            ShellItem curPath = dict_[curItem];

            // flags
            ElementState flags = ElementState.File;
            // include folders?
            if (ShowFolders)
                flags |= ElementState.Folder;
            // include hidden files?
            if (ShowHidden)
                flags |= ElementState.Hidden;
            // for each child
            foreach (ShellItem path_ in curPath.EnumerateChildren(flags))
            {
                try
                {
                    // build a tree view item
                    FolderTreeItem itemChild = CreateTreeViewItem(path_);
                    // attach it to the current parent
                    curItem.Items.Add(itemChild);
                    FixSize(itemChild);
                    // Each child gets its own handler so its children load on its first expand.
                    itemChild.Expanded += OnExpanded;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private void UnregisterItems(ItemCollection items)
        {
            foreach (object o in items)
            {
                FolderTreeItem child = o as FolderTreeItem;
                if (child == null)
                    continue;
                UnregisterItems(child.Items);
                dict_.Remove(child);
            }
        }

        /// <summary>
        /// to convert the shell item to tree view
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        FolderTreeItem CreateTreeViewItem(ShellItem shellItem)
        {
            // display name
            string sName = shellItem.DisplayName;
            // image
            ImageSource icon = null;
            System.Drawing.Icon winicon = shellItem.GetIcon();
            // Icons with zero height are skipped and the node shows text only.
            if (winicon != null && winicon.Height > 0)
                icon = BitmapSourceFactory.ToImageSource(winicon);
            
            // tree view item image source
            // stack panel inside the tree view item
            // icon on the left, label on the right
            StackPanel sp = new StackPanel();
            // icon
            Image img = new Image();
            img.Source = icon;
            img.Width = 30;
            img.Height = 20;
            // text
            TextBlock tblock = new TextBlock();
            tblock.Text = sName;
            // position
            sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            sp.Children.Add(img);
            sp.Children.Add(tblock);
            tblock.VerticalAlignment = VerticalAlignment.Center;

            // tree view item
            FolderTreeItem item = new FolderTreeItem() {
                Text = sName,
                Name = "TreeItem" + shellItem.GetItemIdList().ToString(),
                Header = sp,
            };
            // register
            dict_[item] = shellItem;
            // attach a dummy item
            // - to display the expander button
            if (shellItem.GetHasSubFolders())
                item.Items.Add(string.Empty);
            // style
            object obj = System.Windows.Window.GetWindow(this).TryFindResource("TreeItemStyle");
            if (obj != null)
                item.Style = obj as Style;

            return item;
        }
    }
}
