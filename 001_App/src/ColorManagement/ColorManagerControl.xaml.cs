/*
 * Hosts the style selection view model in a window and keeps child selection limited to one group.
 * When a group that has children is picked, every child of every other group is deselected.
 * Closing is driven by binding the view model's Closed property to an attached close behavior.
 */
using App.Styles.Dialogs;
using GroupItems;
using System.Windows;
using System.Windows.Controls;

namespace ColorManagement
{
	/// <summary>
	/// ColorManagerControl.xaml 的交互逻辑
	/// </summary>
	public partial class ColorManagerWindow : Window
	{
		private StyleSelectWindow _vm;
		public ColorManagerWindow()
		{
			InitializeComponent();
			AppPathProvider.Initialize();
			_vm = new StyleSelectWindow();
			_vm.LoadStyles();
			currentListBox.SelectionChanged += CurrentListBox_SelectionChanged;
			this.DataContext = _vm;
			System.Windows.Data.BindingOperations.SetBinding(this, WindowDialog.CloseWindowBehavior.CloseWindowProperty, new System.Windows.Data.Binding("Closed"));
		}

		private void CurrentListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selection changes that add no items, such as a pure deselection, are ignored.
			if (e.AddedItems.Count <= 0)
			{
				return;
			}
			var item = e.AddedItems[0] as MenuGroup;
			if (item != null)
			{
				if (item.Children?.Count > 0)
				{
					foreach (MenuGroup data in _vm.Data)
					{
						// This is a reference comparison, so the picked group keeps its own
						// children's selection.
						if ((object)data != item)
						{
							foreach (MenuGroup child in data.Children)
							{
								child.IsSelected = false;
							}
						}
					}
				}
			}
		}
	}
}
