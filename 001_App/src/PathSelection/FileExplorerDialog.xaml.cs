/*
 * A themed, draggable dialog that lets the user pick paths from an embedded path control and
 * returns a result through DialogResult. Selection changes store the paths and show them in a text
 * box; a double-click applies the selection and confirms at once. Confirmation succeeds with a
 * non-empty selection, or else when the text names an existing file or directory; otherwise a
 * warning is shown and the dialog stays open.
 */
using App.Text;
using Dialogs2;
using Localization2;
using MessageEnums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.IO;
using WindowManagement;
using ShellSelection2;

namespace PathSelection
{
	/// <summary>
	/// FileExplorerDialog.xaml 的交互逻辑
	/// </summary>
	public partial class PathSelectionWindow : Window
	{
		/// <summary>
		/// Null until the path control first reports a selection.
		/// </summary>
		private List<string> selectedItems;

		public List<string> GetSelectedPaths()
		{
			return selectedItems;
		}

		private void SetSelectedPaths(List<string> value)
		{
			selectedItems = value;
		}

		public PathSelectionWindow()
		{
			InitializeComponent();
			WindowManager.SetWindowTheme(this, true);
			pathControl.AddSelectionChangedHandler(new Action<PathChangedArgs>(OnSelectedChanged));
			pathControl.AddFileOpenedHandler(new Action<PathChangedArgs>(OnDoubleClicked));
		}

		private void OnSelectedChanged(PathChangedArgs selectedChangedEvent)
		{
			SetSelectedPaths(selectedChangedEvent.GetSelectedPaths());
			// Several paths are shown joined, so C:\x and C:\y appear as "C:\x|C:\y".
			txtSelectPath.Text = string.Join("|", selectedChangedEvent.GetSelectedPaths());
		}

		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Clicks on a Grid are marked handled and do not start a window drag.
			if(sender is Grid)
			{
				e.Handled = true;
				return;
			}
			this.DragMove();
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			OnOkClicked();
		}

		private void OnDoubleClicked(PathChangedArgs selectedChangedEvent)
		{
			OnSelectedChanged(selectedChangedEvent);
			OnOkClicked();
		}

		private void OnOkClicked()
		{
			// A non-empty selection confirms without checking the text box.
			bool result = GetSelectedPaths() != null && GetSelectedPaths().Count > 0;
			if (!result)
			{
				string message = null;
				string txt = txtSelectPath.Text;
				if (string.IsNullOrEmpty(txt))
				{
					message = StringExtensions.ResolveText(UiStrings.chosePathEmpty);
				}
				else if (!File.Exists(txt) && !Directory.Exists(txt))
				{
					message = StringExtensions.ResolveText(UiStrings.chosePathError);
				}
				// For example, an empty selection with text naming an existing folder leaves
				// message null, so the result is true.
				result = message == null;
				if (message != null) {
					MessageBoxHelper.ShowMessage(message, MessageIcon.Warning);
				}
			}
			if (!result)
			{
				return;
			}
			// Setting DialogResult closes the modal dialog and returns true to its caller.
			this.DialogResult = result;
		}

		private void btnCancle_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
