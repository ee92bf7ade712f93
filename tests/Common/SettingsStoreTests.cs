using System.Collections.Generic;
using System.IO;
using CyneBex.Common.Models;
using SettingsPersistence;
using SettingsModels;
using Xunit;

namespace Tests.Common
{
	public class SettingsStoreTests
	{
		private static string SettingsFile => Path.Combine(SettingsPersistence.SettingsStore.DataFolder(), LookupStrings.Get(46336));

		[Fact]
		public void SavedSettingsLoadBackEqual()
		{
			UserSettings settings = SettingsPersistence.SettingsStore.LoadSettings();
			settings.SystemSetting.RightMenu = false;
			settings.SystemSetting.CloseType = CloseType.Exit;
			settings.SystemSetting.IconLocalType = IconLocalType.Local;
			settings.SystemSetting.SelectLanguageItem = new LanguageItem { Id = "en", Name = "English" };
			settings.SystemSetting.HotKeyList = new List<HotKeyItem> { new HotKeyItem { Id = "style", IsSelectCtrl = true, KeyCode = 83 } };
			SettingsPersistence.SettingsStore.SaveSettings(settings);

			UserSettings loaded = SettingsPersistence.SettingsStore.LoadSettings();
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
			UserSettings missing = SettingsPersistence.SettingsStore.LoadSettings();
			Assert.True(missing.SystemSetting.RightMenu);
			Assert.True(missing.SystemSetting.CheckUpdate);
			Assert.Equal(CloseType.Hide, missing.SystemSetting.CloseType);
			Assert.Equal(IconLocalType.Owner, missing.SystemSetting.IconLocalType);
			Assert.Equal(SettingsPersistence.SettingsStore.CacheFolder(), missing.SystemSetting.OwnerIconCachePath);
			Assert.Null(missing.SystemSetting.HotKeyList);

			File.WriteAllText(SettingsFile, "{ not json");
			Assert.True(SettingsPersistence.SettingsStore.LoadSettings().SystemSetting.VipEffect);
			File.Delete(SettingsFile);
		}

		[Fact]
		public void AnUnreadableUserSettingsFileReachesTheCaller()
		{
			string userFile = Path.Combine(SettingsPersistence.SettingsStore.DataFolder(), LookupStrings.Get(46368));
			File.WriteAllText(userFile, "{ not json");
			Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => SettingsPersistence.SettingsStore.LoadUserSettings());
			File.Delete(userFile);
			Assert.False(SettingsPersistence.SettingsStore.LoadUserSettings().SystemSetting.SynchronizeRename);
		}
	}
}
