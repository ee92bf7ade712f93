using System.ComponentModel;
using Newtonsoft.Json;

namespace StyledPathRecords
{
    /// <summary>
    /// One styled path of the record lists, kept in the data folder in the same form the shell
    /// extension reads (Path, Time); IsChecked is the row's check box only. Fields that Colors.exe
    /// keeps in the same file are carried through a rewrite unread.
    /// </summary>
    public class RecordItem : INotifyPropertyChanged
    {
        private bool isChecked;

        private FileState state;

        public event PropertyChangedEventHandler PropertyChanged;

        [JsonExtensionData]
        private System.Collections.Generic.IDictionary<string, Newtonsoft.Json.Linq.JToken> otherFields;

        [JsonProperty("Path")]
        public string Path { get; set; }

        [JsonProperty("Time")]
        public long Time { get; set; }

        [JsonIgnore]
        public bool IsChecked
        {
            get { return isChecked; }
            set { SetChecked(value); }
        }

        public string GetFolderPath() => Path;

        public string GetPath() => GetFolderPath();

        public FileState GetState() => state;

        public FileState GetFileState() => GetState();

        public void SetState(FileState value) => state = value;

        public void SetChecked(bool value)
        {
            isChecked = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
        }
    }
}
