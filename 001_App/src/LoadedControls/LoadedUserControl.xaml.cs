/*
 * Code-behind that only loads this control's XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace LoadedControls
{
	public partial class LoadedUserControl : UserControl
	{
		public LoadedUserControl()
		{
			InitializeComponent();
		}
	}
}
