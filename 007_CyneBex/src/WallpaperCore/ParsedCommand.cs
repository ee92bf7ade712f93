using Newtonsoft.Json;

namespace WallpaperCore
{
    public class ParsedCommand : CommandPayload
    {
        [JsonProperty("play_target")]
        public CommandKind PlayTarget { get; set; }

        public CommandKind GetPlayTarget()
        {
            return PlayTarget;
        }
    }
}
