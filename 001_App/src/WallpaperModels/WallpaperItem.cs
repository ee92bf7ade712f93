/*
 * Serializable wallpaper record used as a base type. Each property maps to a JSON key of the same
 * name, and the three flags default to false, so a JSON input that lacks those keys leaves them
 * off.
 */
using ViewModelSupport;
using Newtonsoft.Json;
using System;
using System.Windows;

namespace WallpaperModels
{
    public class WallpaperItem : ViewModelBase
    {
        [JsonProperty("Id")]
        public string Id { get; set; }
        [JsonProperty("IsSystem")]
        public bool IsSystem { get; set; } = false;
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("PreImageUrl")]
        public string PreImageUrl { get; set; }
        [JsonProperty("WallpaperUrl")]
        public string WallpaperUrl { get; set; }
        [JsonProperty("RemoteDelete")]
        public bool RemoteDelete { get; set; } = false;
        [JsonProperty("ForceAdd")]
        public bool ForceAdd { get; set; } = false;
        [JsonProperty("CreateTime")]
        public DateTime CreateTime { get; set; }
    }
}
