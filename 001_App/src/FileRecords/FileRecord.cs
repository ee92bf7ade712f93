using Newtonsoft.Json;
using StyledPathRecords;

namespace FileRecords
{
    /// <summary>
    /// A file the program gave a colour or an icon (files.json).
    /// </summary>
    public class FileRecord : RecordItem, IPathSource
    {
        [JsonProperty("Color")]
        public string Color { get; set; }

        [JsonProperty("IconPath")]
        public string IconPath { get; set; }

        string IPathSource.GetImagePath() => IconPath;

        string IPathSource.GetColor() => Color;
    }
}
