using System.IO;
using CyneBex.Common.Models;
using SettingsPersistence;
using AppSettingsContext;
using SettingsEditing;
using LanguageChoices;
using ColorsSettings = SettingsStore.AppSettings;
using Xunit;

namespace Tests.Start
{
	public class SettingsTests
	{
		private static SettingsModel Stored => FileSerializer.Load<SettingsModel>(Path.Combine(AppPaths.DataDirectory, "settings.json"), true);

		[Fact]
		public void SettingsChangedAppliedAndRestoredToDefaults()
		{
			AppContext.ResetToDefaults();
			// The settings view edits a copy of the settings (ColorEditorView.SetBinding).
			SettingsModel edited = ObjectCloner.Copy<SettingsModel>(AppContext.GetCurrent().GetSettings());
			edited.RightMenu = false;
			edited.AutoRun = true;
			edited.IconLocaltype = IconLocalType.Local;
			edited.IconLocalPath = "icons";
			// A language the settings page lists from LanguageOthers (SettingsViewModel.AddOtherLang).
			edited.SelectedLanguage = new ModelSnapshot { Title = "Other", Values = "2" };
			Assert.True(AppContext.GetCurrent().GetSettings().GetRightMenu());

			// OK / Apply (SettingsWindow.SaveSettings) store a copy and save it.
			AppContext.GetCurrent().SetSettings((SettingsModel)ObjectCloner.Copy(edited));
			AppContext.Save();
			edited.AutoRun = false;
			Assert.True(AppContext.GetCurrent().GetSettings().IsAutoRun());
			Assert.False(Stored.GetRightMenu());
			Assert.True(Stored.IsAutoRun());
			Assert.Equal("icons", Stored.IconLocalPath);
			// Colors.exe keeps icons in the folder the user chose.
			Assert.Equal(IconLocalType.Hide, ColorsSettings.GetInstance().GetSaveMode());
			Assert.Equal(Path.GetFullPath("icons"), ColorsSettings.GetInstance().GetHideLocalDir());
			Assert.Equal("Other", Stored.SelectedLanguage.Title);

			// Default restores and saves the defaults.
			AppContext.ResetToDefaults();
			Assert.True(AppContext.GetCurrent().GetSettings().GetRightMenu());
			Assert.False(Stored.IsAutoRun());
			Assert.Null(Stored.IconLocalPath);
			Assert.Equal(IconLocalType.Owner, ColorsSettings.GetInstance().GetSaveMode());
			// The defaults select the built-in language, whose dictionary FindResource reads.
			Assert.Equal(ColorLanguageHelper.List()[0].Title, Stored.SelectedLanguage.Title);
			Assert.Equal(ColorLanguageHelper.List()[0].ResourceName, Stored.SelectedLanguage.ResourceName);
		}
	}
}
