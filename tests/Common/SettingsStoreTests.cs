using System.Collections.Generic;
using System.IO;
using CyneBex.Common.Models;
using DbTJXspSkYRBeJicB2n;
using SettingsModels;
using Xunit;

namespace Tests.Common
{
	public class SettingsStoreTests
	{
		private static string SettingsFile => Path.Combine(DbTJXspSkYRBeJicB2n.SettingsStore.DataFolder(), LookupStrings.Get(46336));

		[Fact]
		public void SavedSettingsLoadBackEqual()
		{
			UserSettings settings = DbTJXspSkYRBeJicB2n.SettingsStore.LoadSettings();
			settings.SystemSetting.RightMenu = false;
			settings.SystemSetting.CloseType = CloseType.Exit;
			settings.SystemSetting.IconLocalType = IconLocalType.Local;
			settings.SystemSetting.SelectLanguageItem = new LanguageItem { Id = "en", Name = "English" };
			settings.SystemSetting.HotKeyList = new List<HotKeyItem> { new HotKeyItem { Id = "style", IsSelectCtrl = true, KeyCode = 83 } };
			DbTJXspSkYRBeJicB2n.SettingsStore.SaveSettings(settings);

			UserSettings loaded = DbTJXspSkYRBeJicB2n.SettingsStore.LoadSettings();
			Assert.False(loaded.SystemSetting.RightMenu);
			Assert.Equal(CloseType.Exit, loaded.SystemSetting.CloseType);
			Assert.Equal(IconLocalType.Local, loaded.SystemSetting.IconLocalType);
			Assert.Equal("English", loaded.SystemSetting.SelectLanguageItem.Name);
			Assert.Equal(83, Assert.Single(loaded.SystemSetting.HotKeyList).KeyCode);
			Assert.True(Assert.Single(loaded.SystemSetting.HotKeyList).IsSelectCtrl);
			Assert.True(loaded.SystemSetting.ApplyAnimation);
		}

		[Fact]
		public void MissingOrUnreadableFileGivesTheDefaults()
		{
			File.Delete(SettingsFile);
			UserSettings missing = DbTJXspSkYRBeJicB2n.SettingsStore.LoadSettings();
			Assert.True(missing.SystemSetting.RightMenu);
			Assert.True(missing.SystemSetting.CheckUpdate);
			Assert.Equal(CloseType.Hide, missing.SystemSetting.CloseType);
			Assert.Equal(IconLocalType.Owner, missing.SystemSetting.IconLocalType);
			Assert.Equal(DbTJXspSkYRBeJicB2n.SettingsStore.CacheFolder(), missing.SystemSetting.OwnerIconCachePath);
			Assert.Null(missing.SystemSetting.HotKeyList);

			File.WriteAllText(SettingsFile, "{ not json");
			Assert.True(DbTJXspSkYRBeJicB2n.SettingsStore.LoadSettings().SystemSetting.VipEffect);
			File.Delete(SettingsFile);
		}

		[Fact]
		public void AnUnreadableUserSettingsFileReachesTheCaller()
		{
			string userFile = Path.Combine(DbTJXspSkYRBeJicB2n.SettingsStore.DataFolder(), LookupStrings.Get(46368));
			File.WriteAllText(userFile, "{ not json");
			Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => DbTJXspSkYRBeJicB2n.SettingsStore.LoadUserSettings());
			File.Delete(userFile);
			Assert.False(DbTJXspSkYRBeJicB2n.SettingsStore.LoadUserSettings().SystemSetting.SynchronizeRename);
		}
	}
}
