using SettingsModels;
using AppPreferences;
using OtherSettingModels;
using DebugSettingModels;

namespace SettingsPersistence
{
	/// <summary>
	/// The settings a first start writes: each part with the defaults its own constructor sets.
	/// </summary>
	public static class SettingsDefaults
	{
		public static UserSettings CreateDefaultSettings()
		{
			return new UserSettings { SystemSetting = new AppConfig(), OtherSetting = new OtherSettings(), DebugSetting = new DebugSettings() };
		}

		public static UserSettings CreateDefaultUserSettings()
		{
			return CreateDefaultSettings();
		}
	}
}
