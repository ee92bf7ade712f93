/*
 * Code-behind that only loads this control's XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace DelegateControls
{
	public partial class DelegateUserControl : UserControl
	{
		public DelegateUserControl()
		{
			InitializeComponent();
		}
	}
}
