/*
 * Static helpers for folder tree items. ExpandAndLayout opens an item and, when its child
 * containers do not exist yet, forces a layout pass so callers can reach them right away.
 */
using FileBrowser.Nodes;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace FileBrowser.Helpers
{
    public class TreeViewHelper
    {
        public static void ExpandAndLayout(FolderTreeItem item)
        {
            item.IsExpanded = true;
            // Setting IsExpanded does not create the child containers at once; UpdateLayout
            // creates them now instead of on the next render pass.
            if (item.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            { 
                item.UpdateLayout(); 
            }
        }

        public static void GetScrollOwner(TreeView a, FolderTreeItem treeView)
        {
            TreeViewAutomationPeer peer = new TreeViewAutomationPeer(a);
            ScrollViewerAutomationPeer scrollHost = peer.GetPattern(System.Windows.Automation.Peers.PatternInterface.Scroll) as ScrollViewerAutomationPeer;
            UIElement sv = scrollHost.Owner;
        }
    }
}
