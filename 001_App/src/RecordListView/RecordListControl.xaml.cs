/*
 * Binds a record grid to a folder style plugin and applies a folder style to each path dropped
 * onto the grid.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DataGridBehaviors;
using FolderStyling;

namespace RecordListView
{
    /// <summary>
    /// RecordListControl.xaml 的交互逻辑
    /// </summary>
    public partial class RecordListControl : UserControl
    {
        public RecordListControl()
        {
            InitializeComponent();
            // In the designer the constructor stops after loading the markup, so no plugin is
            // created or bound.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            FolderStylePlugin viewModel = new FolderStylePlugin();
            DataGridFileDropBehavior.Attach(gridRecord, (path) => { 
                viewModel.ApplyFolderStyle(path,false);
            }, null);
            this.DataContext = viewModel;
        }
    }
}
