/*
 * Binds a record grid to a style plugin and applies a style to each file path dropped onto the
 * grid.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DataGridBehaviors;
using StylePlugin;

namespace RecordGridView
{
    /// <summary>
    /// RecordGridControl.xaml 的交互逻辑
    /// </summary>
    public partial class RecordGridControl : UserControl
    {
        public RecordGridControl()
        {
            InitializeComponent();
            // In the designer the constructor stops after loading the markup, so no plugin is
            // created or bound.
            if(DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            StyleChangePlugin viewModel = new StyleChangePlugin();
            DataGridFileDropBehavior.Attach(gridRecord, (path) => { 
                viewModel.ApplyStyle(path,false);
            }, null);
            this.DataContext = viewModel;
        }
    }
}
