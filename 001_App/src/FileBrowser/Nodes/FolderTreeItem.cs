/*
 * A TreeViewItem that stores a plain Text label apart from its visual Header, and returns that
 * label from ToString so string rendering shows the name.
 */
using System.Windows;
using System.Windows.Controls;


namespace FileBrowser.Nodes
{
    public class FolderTreeItem : TreeViewItem
    {
        string _Text;
        public string Text 
        { 
            get 
            {
                return this._Text; 
            }
            set 
            {
                this._Text = value;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public FolderTreeItem()
        {
        }

        public override string ToString()
        {
            // This returns null when Text was never set.
            return Text;
        }
    }
}
