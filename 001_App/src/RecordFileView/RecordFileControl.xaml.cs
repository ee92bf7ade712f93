using System.ComponentModel;
using System.Windows.Controls;
using DataGridBehaviors;
using FileStyling;

namespace RecordFileView
{
    /// <summary>
    /// The file record page: files.json through FileStylePlugin; a double-clicked row restyles its file.
    /// </summary>
    public partial class RecordFileControl : UserControl
    {
        public RecordFileControl()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            FileStylePlugin viewModel = new FileStylePlugin();
            DataGridFileDropBehavior.Attach(gridRecord, (path) => {
                viewModel.ApplyFileStyle(path, false);
            }, null);
            this.DataContext = viewModel;
        }
    }
}
