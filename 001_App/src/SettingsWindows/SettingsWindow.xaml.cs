/*
 * Settings dialog code-behind. OK and Apply both go through SaveSettings, which checks the folder,
 * replaces the app-wide settings with a copy of the edited view model, saves them, and restarts
 * the app when required. Cancel only closes the window.
 */
using System.Windows;
using ColorEditor;
using SettingsPanel;
using AppContext = AppSettingsContext.AppContext;
using ModelSync;
using Dialogs2;
using App.Text;
using Localization2;
using SettingsEditing;
using System.Threading;

namespace SettingsWindows
{
	public partial class SettingsWindow : System.Windows.Window
	{
		public SettingsWindow()
		{
			InitializeComponent();
		}

		private void BtnOk_Click(object sender, RoutedEventArgs e)
		{
			SaveSettings(closeWindow: true);
		}

		private void BtnCancle_Click(object sender, RoutedEventArgs e)
		{
			base.Close();
		}

		private void BtnApply_Click(object sender, RoutedEventArgs e)
		{
			SaveSettings();
		}

		private async void SaveSettings(bool closeWindow = false)
		{
			var viewModel = settingView.GetViewModel();
			// An invalid folder stops the save: nothing is stored, and even OK leaves the window
			// open.
			if (!viewModel.HasValidFolder())
			{
				MessageBoxHelper.ShowWarning(StringExtensions.ResolveText(UiStrings.folderNoExit));
				return;
			}
			// Must run before SetSettings, because it compares the stored settings against the
			// edited ones.
			bool needsRestart = await ModelSyncHelper.CompareModelsAsync(AppContext.GetCurrent().GetSettings(), viewModel);
			AppContext.GetCurrent().SetSettings((SettingsModel)ObjectCloner.Copy(viewModel));
			AppContext.GetCurrent().GetSettings().SetResources(ResourceSetup.GetResources());
			AppContext.Save();
			if (needsRestart)
			{
				ModelSyncHelper.ShowNotice();
				Thread.Sleep(100);
				AppRestarter.Restart();
			}
			if (closeWindow)
			{
				Close();
			}
		}

		private void BtnDefault_Click(object sender, RoutedEventArgs e)
		{
			if (MessageBoxHelper.ShowQuestion(StringExtensions.ResolveText(UiStrings.messResetDefault)) == MessageBoxResult.Yes)
			{
				AppContext.ResetToDefaults();
			}
			// Runs whether or not the reset was confirmed, then the view's model is reset.
			ModelSyncHelper.SyncModelAsync(AppContext.GetCurrent().GetSettings());
			settingView.ResetViewModel();
		}
	}
}
