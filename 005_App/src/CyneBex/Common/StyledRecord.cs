using Newtonsoft.Json;

namespace CyneBex.Common
{
    /// <summary>
    /// The fields every styled path record keeps; FileRecord, FolderRecord and DriveRecord are its
    /// three lists.
    /// </summary>
    public abstract class StyledRecord : IStyledRecord
    {
        [JsonProperty("Path")]
        public string Path { get; set; }

        [JsonProperty("Color")]
        public string Color { get; set; }

        [JsonProperty("IconPath")]
        public string IconPath { get; set; }

        [JsonProperty("Time")]
        public long Time { get; set; }

        string IPathProvider.GetPath() => Path;

        long IPathProvider.GetSortKey() => Time;

        string IStyledRecord.GetColor() => Color;

        string IStyledRecord.GetIconPath() => IconPath;
    }
}
