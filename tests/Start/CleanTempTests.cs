using System.Collections.Generic;
using System.IO;
using EffectModel;
using LicenseHelper;
using Maintenance;
using VisualEffects;
using Xunit;

namespace Tests.Start
{
	public class CleanTempTests
	{
		[Fact]
		public void CleanTempRemovesTheTempFolderItNames()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			EffectSettings previous = EffectState.GetEffectSettings();
			// As Main sets the decoded settings before it reaches LaunchLevel.CleanTemp.
			EffectSettings settings = new EffectSettings();
			settings.SetAppDataDir(new List<string>() { folder });
			EffectState.SetEffectSettings(settings);
			// No licence rules: no trial, so the context menu is not registered again on the way.
			UpdateStore.VrPT8mmFnR(new LicenseRules());
			try
			{
				TempFolderCleaner.DeleteTempFolder();
				Assert.False(Directory.Exists(folder));
			}
			finally
			{
				EffectState.SetEffectSettings(previous);
			}
		}
	}
}
