/*
 * Code-behind that only builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace PlainControls
{
	public partial class PlainUserControl : System.Windows.Controls.UserControl
	{
		public PlainUserControl()
		{
			InitializeComponent();
		}
	}
}
