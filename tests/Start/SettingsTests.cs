using System.IO;
using DbTJXspSkYRBeJicB2n;
using DYFLxgCEtOE3kBqjeCi;
using nIi4PlFjaGT5hFRQvtM;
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
			edited.IconLocalPath = "icons";
			Assert.True(AppContext.GetCurrent().GetSettings().BtLNZJNwPxO());

			// OK / Apply (SettingsWindow.SaveSettings) store a copy and save it.
			AppContext.GetCurrent().SetSettings((SettingsModel)ObjectCloner.Copy(edited));
			AppContext.Save();
			edited.AutoRun = false;
			Assert.True(AppContext.GetCurrent().GetSettings().VRKNZxJFwZp());
			Assert.False(Stored.BtLNZJNwPxO());
			Assert.True(Stored.VRKNZxJFwZp());
			Assert.Equal("icons", Stored.IconLocalPath);

			// Default restores and saves the defaults.
			AppContext.ResetToDefaults();
			Assert.True(AppContext.GetCurrent().GetSettings().BtLNZJNwPxO());
			Assert.False(Stored.VRKNZxJFwZp());
			Assert.Null(Stored.IconLocalPath);
		}
	}
}
