/*
 * Groups the system, other and debug settings into one object that Newtonsoft.Json reads and
 * writes, each section under its own JSON key.
 */
using Newtonsoft.Json;
using SystemSettings = AppPreferences.AppConfig;
using OtherSettingModels;
using DebugSettingModels;

namespace SettingsModels
{
    /// <summary>
    /// Opt-in means only JsonProperty-marked members are serialized; a section missing from the
    /// JSON stays null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UserSettings
    {
        /// <summary>
        /// 系统配置
        /// </summary>
        [JsonProperty(PropertyName = "SystemSetting")]
        public SystemSettings SystemSetting { get; set; }

        /// <summary>
        /// 其他配置
        /// </summary>
        [JsonProperty(PropertyName = "Other")]
        public OtherSettings OtherSetting { get; set; }

        /// <summary>
        /// 调试配置
        /// </summary>
        [JsonProperty("Debug")]
        public DebugSettings DebugSetting { get; set; }
    }
}
