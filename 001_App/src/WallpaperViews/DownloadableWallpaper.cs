/*
 * Extends the wallpaper record with local file paths, a favourite flag and download UI state for
 * binding. The paths and the flag are saved to JSON, while progress, size text, visibilities and
 * selection are JSON-ignored, and most of those raise change notifications when set. PreImage
 * returns a local preview file when one exists on disk, and otherwise the remote URL.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Windows;

namespace WallpaperViews
{
    public class DownloadableWallpaper : WallpaperModels.WallpaperItem
    {
        private bool _isLove = false;
        private string _PreImagePath = null;
        private string _WallpaperPath = null;
        /// <summary>
        /// IsLove, PreImagePath and WallpaperPath raise no change notification, so a bound view
        /// does not refresh when they change after binding.
        /// </summary>
        [JsonProperty("IsLove")]
        public bool IsLove
        {
            get => _isLove; set => _isLove = value;
        }
        [JsonProperty("PreImagePath")]
        public string PreImagePath
        {
            get => _PreImagePath; set => _PreImagePath = value;
        }
        [JsonProperty("WallpaperPath")]
        public string WallpaperPath
        {
            get => _WallpaperPath; set => _WallpaperPath = value;
        }
        [JsonIgnore]
        public bool Selected { get; set; }

        private double _DownProgress = 0;
        [JsonIgnore]
        public double DownProgress
        {
            get => _DownProgress; set
            {
                _DownProgress = value;
                OnPropertyChanged("DownProgress");
            }
        }

        private string _FileSize;
        [JsonIgnore]
        public string FileSize
        {
            get => _FileSize; set
            {
                _FileSize = value;
                OnPropertyChanged("FileSize");
            }
        }

        private Visibility _DownloadVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility DownloadVisibility
        {
            get => _DownloadVisibility; set
            {
                _DownloadVisibility = value;
                OnPropertyChanged("DownloadVisibility");
            }
        }

        private string _DownLoadInfo;
        [JsonIgnore]
        public string DownLoadInfo
        {
            get => _DownLoadInfo; set => SetProperty(ref _DownLoadInfo, value, "DownLoadInfo");
        }

        private Visibility _CloudDownVisibility = Visibility.Collapsed;
        [JsonIgnore]
        public Visibility CloudDownVisibility
        {
            get => _CloudDownVisibility; set
            {
                _CloudDownVisibility = value;
                OnPropertyChanged("CloudDownVisibility");
            }
        }

        [JsonIgnore]
        public string PreImage
        {
            // The disk is checked on every read. An empty path, or a file that no longer exists,
            // falls back to the inherited PreImageUrl, so a deleted local preview reverts to the
            // remote image.
            get
            {
                if (string.IsNullOrEmpty(_PreImagePath) || !File.Exists(_PreImagePath))
                {
                    return base.PreImageUrl;
                }
                return _PreImagePath;
            }
        }


        /// <summary>
        /// Raises notifications for FileSizeVisibility and ThemeVisibility by name, so bindings on
        /// those names re-read their values.
        /// </summary>
        public void RaiseStateChanged()
        {
            OnPropertyChanged("FileSizeVisibility");
            OnPropertyChanged("ThemeVisibility");
        }
        private bool _IsTemplate=false;
        public bool IsTemplate
        {
            get => _IsTemplate; set => _IsTemplate = value;
        }
    }
}
