/*
 * Code-behind that only builds this window from its XAML markup.
 */
using System.Windows;

namespace BlankWindows
{
	public partial class BlankWindow : System.Windows.Window
	{
		public BlankWindow()
		{
			InitializeComponent();
		}
	}
}
