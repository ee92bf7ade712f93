/*
 * Code-behind that only builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace BindingControls
{
	public partial class BindingUserControl : System.Windows.Controls.UserControl
	{
		public BindingUserControl()
		{
			InitializeComponent();
		}
	}
}
