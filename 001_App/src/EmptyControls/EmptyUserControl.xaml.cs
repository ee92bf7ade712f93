/*
 * Code-behind that only builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace EmptyControls
{
	public partial class EmptyUserControl : System.Windows.Controls.UserControl
	{
		public EmptyUserControl()
		{
			InitializeComponent();
		}
	}
}
