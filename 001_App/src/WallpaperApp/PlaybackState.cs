using ScreenWallpaperData;
using Newtonsoft.Json;

namespace WallpaperApp
{
    public class PlaybackState : IPlaybackControl
    {
        [JsonProperty("play_target")]
        public WallpaperStatus Status { get; set; }

        public void SetStatus(WallpaperStatus status)
        {
            Status = status;
        }
    }
}
