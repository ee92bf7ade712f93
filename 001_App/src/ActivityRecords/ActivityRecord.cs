using System;
using Newtonsoft.Json;

namespace ActivityRecords
{
    /// <summary>
    /// A record sent to or got from the account service: who, when, and the data as JSON text.
    /// </summary>
    public class ActivityRecord
    {
        [JsonProperty(PropertyName = "Name")]
        private string name;

        [JsonProperty(PropertyName = "Time")]
        private DateTime time;

        [JsonProperty(PropertyName = "Data")]
        private string data;

        public void SetName(string value) => name = value;

        public void SetTime(DateTime value) => time = value;

        public string GetData() => data;

        public void SetData(string value) => data = value;

        public string GetDataJson() => GetData();
    }
}
