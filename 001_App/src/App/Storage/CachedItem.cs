using Newtonsoft.Json;

namespace App.Storage
{
    /// <summary>
    /// One entry of the usage list RecordStore keeps (apps.json): an id and how often it was used.
    /// </summary>
    public class CachedItem
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("LaunchCount")]
        public int Count { get; set; }

        public string GetId() => Id;

        public int LaunchCount() => Count;

        public void SetLaunchCount(int value) => Count = value;
    }
}
