using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WallpaperCore;

namespace ScreenWallpaperData
{
    /// <summary>
    /// The wallpaper of one screen, in the JSON the player reads (its CommandPayload): the stored
    /// SelectedInfo entries and the commands share this form.
    /// </summary>
    public class IPlaybackControl
    {
        [JsonProperty("player_id")]
        public int ScreenIndex { get; set; } = 1;

        [JsonProperty("allow_background_color")]
        public bool Mute { get; set; }

        [JsonProperty("ids")]
        public List<string> Ids { get; set; } = new List<string>();

        [JsonProperty("contents")]
        public List<CommandContent> Contents { get; set; } = new List<CommandContent>();

        public int GetScreenIndex()
        {
            return ScreenIndex;
        }

        public int GetScreenNumber() => GetScreenIndex();

        /// <summary>
        /// The page keeps the chosen screen in its Volume, so this sets the screen index.
        /// </summary>
        public void SetVolume(int value)
        {
            ScreenIndex = value;
        }

        public void SetMute(bool value)
        {
            Mute = value;
        }

        public string GetWallpaperId()
        {
            return Ids.FirstOrDefault();
        }

        public string GetSelectedWallpaperId() => GetWallpaperId();

        public void SetId(string id)
        {
            Ids = new List<string> { id };
            foreach (CommandContent content in Contents)
            {
                content.ContentId = id;
            }
        }

        public void SetPath(string path)
        {
            Contents = new List<CommandContent> { new CommandContent { ContentId = GetWallpaperId(), Path = path } };
        }
    }
}
