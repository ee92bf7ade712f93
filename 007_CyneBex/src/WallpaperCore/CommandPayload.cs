using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

namespace WallpaperCore
{
    public class CommandPayload
    {
        /// <summary>
        /// 1-based screen index; each player acts only on commands carrying its own.
        /// </summary>
        [JsonProperty("player_id")]
        public int PlayerId { get; set; } = 1;

        [JsonProperty("allow_background_color")]
        public bool AllowBackgroundColor { get; set; }

        [JsonProperty("ids")]
        public List<string> Ids { get; set; }

        [JsonProperty("contents")]
        public List<CommandContent> Contents { get; set; }

        public int GetPlayerID()
        {
            return PlayerId;
        }

        public bool GetAllowBackgroundColor()
        {
            return AllowBackgroundColor;
        }

        /// <summary>
        /// The path of the first content whose content_id is the first of ids; null when there is none.
        /// </summary>
        public string TakeFirstPathWithinIdFromContentsAfterCheck()
        {
            if (Contents == null)
            {
                return null;
            }
            string id = Ids?.FirstOrDefault();
            return Contents.FirstOrDefault(x => x.ContentId == id)?.Path;
        }
    }
}
