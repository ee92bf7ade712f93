/*
 * Holds one wallpaper's settings (path, id, encryption flag, mute flag and screen index) as plain
 * get/set properties that Newtonsoft.Json maps to fixed JSON keys.
 */
using Newtonsoft.Json;

namespace WallpaperConfigModels
{
    /// <summary>
    /// 动态壁纸配置
    /// </summary>
    public class WallpaperConfig
    {
        /// <summary>
        /// The class has no JsonObject attribute, so Newtonsoft.Json uses its default rules: the
        /// public properties are written and these private backing fields are not.
        /// </summary>
        private string wallpaperPath;
        /// <summary>
        /// 壁纸路径
        /// </summary>
        [JsonProperty(PropertyName = "WallpaperPath")]
        public string WallpaperPath
        {
            get
            {
                return wallpaperPath;
            }
            set
            {
                wallpaperPath = value;
            }
        }
        private string wallpaperId;
        /// <summary>
        /// 壁纸Id
        /// </summary>
        [JsonProperty(PropertyName = "WallpaperId")]
        public string WallpaperId
        {
            get
            {
                return wallpaperId;
            }
            set
            {
                wallpaperId = value;
            }
        }
        private bool isEncryption;
        /// <summary>
        /// 是否加密壁纸
        /// </summary>
        [JsonProperty(PropertyName = "IsEncryption")]
        public bool IsEncryption
        {
            get
            {
                return isEncryption;
            }
            set
            {
                isEncryption = value;
            }
        }

        /// <summary>
        /// Backing field for IsMuted; its JSON key is Mute, not IsMuted, so stored files must use
        /// that name.
        /// </summary>
        private bool isMuted;
        /// <summary>
        /// 静音
        /// </summary>
        [JsonProperty(PropertyName = "Mute")]
        public bool IsMuted
        {
            get
            {
                return isMuted;
            }
            set
            {
                isMuted = value;
            }
        }
        private int screenIndex;
        /// <summary>
        /// 当前显示器
        /// </summary>
        [JsonProperty(PropertyName = "ScreenIndex")]
        public int ScreenIndex
        {
            get
            {
                return screenIndex;
            }
            set
            {
                screenIndex = value;
            }
        }

        /// <summary>
        /// Newtonsoft.Json runs this constructor before filling properties, so JSON without
        /// ScreenIndex leaves it at 1 rather than 0, while the other fields keep their type
        /// defaults of null or false.
        /// </summary>
        public WallpaperConfig()
        {
            screenIndex = 1;
        }

    }
}
