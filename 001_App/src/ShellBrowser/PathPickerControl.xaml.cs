/*
 * Puts a shell tree view and a list view side by side, so a user can browse folders and pick files
 * and callers get the selected paths and names. The list takes its folder source from the tree. A
 * double-click on a folder moves the tree to that folder, and a double-click on an existing file
 * raises the file-opened callbacks. Selection changes raise the selection-changed callbacks. Both
 * kinds of callback receive the same reused PathChangedArgs object, refilled from the list's
 * current selection each time.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace ShellBrowser {
public partial class PathPickerControl : UserControl
{
    private System.Windows.Input.ICommand itemDoubleClickCommand;
    /// <summary>
    /// Multicast callbacks run when the list selection changes; null while none are registered.
    /// </summary>
    private System.Action<ShellSelection2.PathChangedArgs> selectionChanged;
    /// <summary>
    /// Multicast callbacks run when a double-clicked list entry is a file that exists on disk.
    /// </summary>
    private System.Action<ShellSelection2.PathChangedArgs> fileOpened;
    /// <summary>
    /// One instance shared by every notification, so a handler that keeps the reference sees its
    /// lists overwritten at the next selection change or file open.
    /// </summary>
    private ShellSelection2.PathChangedArgs selectionArgs;

    public PathPickerControl()
    {
        // Created before InitializeComponent, so the args already exist if the selection handler
        // ever runs.
        selectionArgs = new ShellSelection2.PathChangedArgs();
        InitializeComponent();
        shellTreeView.ShowFolders = false;
        shellTreeView.ShowHidden = false;

        shellListView.ShowFiles = true;
        shellListView.SourceTree = shellTreeView;
        shellListView.SelectionChanged += new SelectionChangedEventHandler(OnListSelectionChanged);

        ItemDoubleClickCommand = new GenericCommands.RelayCommand<ListViewItem>(ItemDoubleClick);
        // Bindings inside the list view that name no source now resolve against this control, such
        // as ItemDoubleClickCommand.
        shellListView.DataContext = this;
    }

    private void ItemDoubleClick(ListViewItem listViewItem)
    {
        if (listViewItem != null)
        {
            FileBrowser.Models.ShellItem item = shellListView.GetEntry(listViewItem);
            if (item != null)
            {
                string path = item.Path;
                if (item.GetIsFolder())
                {
                    String directory = "";
                    if (!String.IsNullOrEmpty(path))
                    {
                        // The parent folder is what gets located in the tree, e.g. "C:\Users\a"
                        // gives "C:\Users"; a root such as "C:\" gives null, so the path itself is
                        // used instead. An empty path leaves directory as "".
                        directory = System.IO.Path.GetDirectoryName(path);
                        if (directory == null)
                        {
                            directory = path;
                        }
                    }
                    FileBrowser.Nodes.FolderTreeItem treeViewItem = shellTreeView.FindNodeByPath(directory);
                    if (treeViewItem != null)
                    {
                        // The parent's children are loaded only when it is collapsed, and this
                        // happens before the folder's own node is looked up by entry just below.
                        if (!treeViewItem.IsExpanded)
                        {
                            shellTreeView.LoadChildren(treeViewItem);
                        }
                    }
                    FileBrowser.Nodes.FolderTreeItem node = shellTreeView.FindNodeByEntry(item);
                    if (node != null)
                    {
                        FileBrowser.Helpers.TreeViewHelper.GetScrollOwner(shellTreeView, node);
                        shellListView.OnSelected(node);
                        if (item.GetHasSubFolders())
                        {
                            FileBrowser.Helpers.TreeViewHelper.ExpandAndLayout(node);
                        }
                    }
                }
                else
                {
                    if (System.IO.File.Exists(path))
                    {
                        // The args describe the list's whole current selection rather than only
                        // the double-clicked item.
                        ShellSelection2.PathChangedArgs args = BuildSelectionArgs();
                        if (fileOpened != null)
                        {
                            fileOpened.Invoke(args);
                        }
                    }
                }
            }
        }
    }

    public System.Windows.Input.ICommand ItemDoubleClickCommand
    {
        get { return itemDoubleClickCommand; }
        set { itemDoubleClickCommand = value; }
    }

    public void AddSelectionChangedHandler(System.Action<ShellSelection2.PathChangedArgs> value)
    {
        System.Action<ShellSelection2.PathChangedArgs> previous;
        System.Action<ShellSelection2.PathChangedArgs> current = selectionChanged;
        // Lock-free add. The new delegate is published only if the field still holds the value it
        // was built from. Otherwise CompareExchange returns the newer value and the loop rebuilds
        // from it, so concurrent registrations are not lost. Combining with a null field yields
        // just value.
        do
        {
            previous = current;
            System.Action<ShellSelection2.PathChangedArgs> combined = System.Delegate.Combine(previous, value) as System.Action<ShellSelection2.PathChangedArgs>;
            current = System.Threading.Interlocked.CompareExchange(ref selectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveSelectionChangedHandler(System.Action<ShellSelection2.PathChangedArgs> value)
    {
        System.Action<ShellSelection2.PathChangedArgs> previous;
        System.Action<ShellSelection2.PathChangedArgs> current = selectionChanged;
        do
        {
            previous = current;
            // Removing a handler that is not present leaves the delegate unchanged. Removing the
            // last one yields null, which the invoke sites check for.
            System.Action<ShellSelection2.PathChangedArgs> combined = System.Delegate.Remove(previous, value) as System.Action<ShellSelection2.PathChangedArgs>;
            current = System.Threading.Interlocked.CompareExchange(ref selectionChanged, combined, previous);
        }
        while (current != previous);
    }

    public void AddFileOpenedHandler(System.Action<ShellSelection2.PathChangedArgs> value)
    {
        System.Action<ShellSelection2.PathChangedArgs> previous;
        System.Action<ShellSelection2.PathChangedArgs> current = fileOpened;
        do
        {
            previous = current;
            System.Action<ShellSelection2.PathChangedArgs> combined = System.Delegate.Combine(previous, value) as System.Action<ShellSelection2.PathChangedArgs>;
            current = System.Threading.Interlocked.CompareExchange(ref fileOpened, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveFileOpenedHandler(System.Action<ShellSelection2.PathChangedArgs> value)
    {
        System.Action<ShellSelection2.PathChangedArgs> previous;
        System.Action<ShellSelection2.PathChangedArgs> current = fileOpened;
        do
        {
            previous = current;
            System.Action<ShellSelection2.PathChangedArgs> combined = System.Delegate.Remove(previous, value) as System.Action<ShellSelection2.PathChangedArgs>;
            current = System.Threading.Interlocked.CompareExchange(ref fileOpened, combined, previous);
        }
        while (current != previous);
    }

    private void OnListSelectionChanged(object sender, EventArgs e)
    {
        System.Collections.IList selectedItems = shellListView.SelectedItems;
        // Callbacks fire only when the first selected item maps to an entry, so clearing the
        // selection raises nothing.
        if ((selectedItems.Count > 0 ? shellListView.GetEntry(selectedItems[0] as ListViewItem) : null) != null)
        {
            ShellSelection2.PathChangedArgs args = BuildSelectionArgs();

            if (selectionChanged != null)
            {
                selectionChanged(args);
            }
        }
    }

    private ShellSelection2.PathChangedArgs BuildSelectionArgs()
    {
        // Both lists are emptied before refilling, so old entries never mix with the new
        // selection.
        selectionArgs.GetSelectedNames().Clear();
        selectionArgs.GetSelectedPaths().Clear();

        foreach (ListViewItem item in shellListView.SelectedItems)
        {
            FileBrowser.Models.ShellItem entry = shellListView.GetEntry(item);
            // A null entry still adds null to both lists, which keeps names and paths aligned by
            // index.
            selectionArgs.GetSelectedPaths().Add(entry?.Path);
            selectionArgs.GetSelectedNames().Add(entry?.DisplayName);
        }
        return selectionArgs;
    }
}
}
namespace ShellSelection2
{
    /// <summary>
    /// Holds a current path plus parallel lists of selected names and paths. The list getters
    /// return the live lists, so callers can edit them in place.
    /// </summary>
    public class PathChangedArgs : System.EventArgs
    {
        private string currentPath;
        private List<string> selectedNames;
        private List<string> selectedPaths;
        
        public string GetCurrentPath()
        {
            return currentPath;
        }

        public void SetCurrentPath(string value)
        {
            currentPath = value;
        }

        public List<string> GetSelectedNames()
        {
            return selectedNames;
        }

        public void SetSelectedNames(List<string> value)
        {
            selectedNames = value;
        }

        public List<string> GetSelectedPaths()
        {
            return selectedPaths;
        }

        public void SetSelectedPaths(List<string> value)
        {
            selectedPaths = value;
        }

        public PathChangedArgs()
        {
            // Both lists start empty and non-null, which BuildSelectionArgs relies on when it
            // clears them.
            selectedNames = new List<string>();
            selectedPaths = new List<string>();
        }
    }
}
