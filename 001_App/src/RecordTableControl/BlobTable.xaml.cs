/*
 * Code-behind for a record list view that, at run time, creates a view model, passes paths of
 * files dropped on the grid to its LoadFile, and makes that view model the data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Input.StylusPlugIns;
using Colors.Common;

using MessageBox = System.Windows.MessageBox;
using System.ComponentModel;

namespace RecordTableControl {
    public partial class RecordListView : UserControl
    {
        public RecordListView()
        {
            InitializeComponent();            

            // In the designer the constructor stops here, so no view model or drop handling is
            // created.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            RecordListViewModel viewModel = new RecordListViewModel();
            this.gridRecord.HandleFileDrop((path) =>
            {
                viewModel.LoadFile(path, false);
            }, null);

            this.DataContext = viewModel;
        }
    }
}
