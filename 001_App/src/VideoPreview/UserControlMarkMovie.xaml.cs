/*
 * Lets the user preview video files, add them to a wallpaper list and apply the selected one as a
 * wallpaper with stop and mute controls. Clicking an item either starts a download through the
 * view model or plays the local file in the main player. Added files are saved to the view model's
 * list and queued. A second player opens each queued file in turn, and its MediaOpened handler
 * captures a frame image, stores the image path on the item and then loads the next file.
 * Wallpaper actions write status, path, mute and volume into one shared PlaybackState and pass it
 * to the view model.
 */
using System.Threading;

namespace VideoPreview
{
    using System;
    using System.Collections.Generic;
    using WallpaperApp;
    using MediaPlayer.Views;
    using ScreenWallpaperData;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Localization2;
    using ImageExport;
    using WallpaperPicker;
    using Dialogs2;
    using MessageEnums;
    using FileDialogs;
    using App.Text;
    using WallpaperViews;
    using System.Threading.Tasks;

    public partial class VideoPreviewPage : UserControl
    {
        WallpaperViewModel viewModel;
        /// <summary>
        /// Item the Setting button applies; it starts as the view model's selection and is replaced
        /// only after a click plays an existing local file.
        /// </summary>
        DownloadableWallpaper selectedItem;
        /// <summary>
        /// Item whose preview is being captured; PreviewPlayer_MediaOpened writes the image path to
        /// it, so it must be set before LoadPreview runs.
        /// </summary>
        DownloadableWallpaper addedItem;
        /// <summary>
        /// Files from AddFiles still waiting for a preview, taken one at a time as each capture
        /// finishes.
        /// </summary>
        Queue<DownloadableWallpaper> pendingPreviews = new Queue<DownloadableWallpaper>();
        string[] videoExtensions;
        /// <summary>
        /// Static, so every page shares it through Volume; it is copied into the playback state on
        /// each apply.
        /// </summary>
        private static int volume = 1; 
        /// <summary>
        /// Reused for every wallpaper command; each handler overwrites only some fields, so earlier
        /// path, id and mute values carry over.
        /// </summary>
        PlaybackState playbackState;

        public VideoPreviewPage()
        {
            // AddFiles matches these case-insensitively, so ".MP4" also passes.
            videoExtensions = new string[] { ".mov", ".mp4", ".mkv" };
            playbackState = new PlaybackState();
            InitializeComponent();
            // Subscribed after InitializeComponent because the named player element exists only
            // once the XAML is loaded.
            player.GetPlayerElement().MediaOpened += Player_MediaOpened;
            viewModel = new WallpaperViewModel(); 
            viewModel.ItemClick = new RelayCommand<DownloadableWallpaper>(OnItemClick);
            viewModel.ItemAddClick = new RelayCommand<DownloadableWallpaper>(OnItemAddClick);
            DataContext = viewModel;
            selectedItem = viewModel.SelectedItem;
        }

        private void OnItemClick(DownloadableWallpaper item)
        {
            item.Selected = true;
            item.RaiseStateChanged();
            string path = item.WallpaperPath;
            // A download starts when there is no path, or when the file is missing but a URL
            // exists. A missing file with no URL falls through to the warning below.
            if (string.IsNullOrEmpty(path) || (!File.Exists(path) && !string.IsNullOrEmpty(item.WallpaperUrl)))
            {
                viewModel.StartDownload(item);
            }
            else
            {
                if (!File.Exists(path))
                {
                    MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.selectVideoPath), MessageIcon.Warning);
                }
                else
                {
                    PlayVideo(path);
                    // Recorded only after playback has started, so Setting uses the last item that
                    // played locally.
                    selectedItem = item;
                }
            }
        }

        private void OnItemAddClick(DownloadableWallpaper item)
        {
            string path = FileDialogHelper.ShowOpenFileDialog("", "*.mp4;*.mkv", 0);
            if (!string.IsNullOrEmpty(path))
            {
                addedItem = new DownloadableWallpaper
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = Path.GetFileNameWithoutExtension(path),
                    WallpaperPath = path
                };
                viewModel.Images.Add(addedItem);
                // Saved at once, so the new entry is stored before its preview image exists.
                viewModel.SaveImages();
                LoadPreview(path);
            }
        }

        private void Player_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Gives text such as "1920x1080" from the opened media's dimensions.
            string resolution = player.GetVideoWidth().ToString() + "x" + player.GetVideoHeight().ToString();
            txtResolution.Text = resolution;
        }

        public void AddFiles(List<string> files)
        {
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file);
                if (videoExtensions.Contains(ext, StringComparer.OrdinalIgnoreCase))
                {
                    DownloadableWallpaper item = new DownloadableWallpaper { Id = Guid.NewGuid().ToString(), Name = Path.GetFileNameWithoutExtension(file), WallpaperPath = file };
                    viewModel.Images.Add(item);
                    viewModel.SaveImages();
                    pendingPreviews.Enqueue(item);
                }
            }
            // Only the first queued file starts loading here; PreviewPlayer_MediaOpened starts the
            // rest one by one.
            if (pendingPreviews.Count > 0)
            {
                addedItem = pendingPreviews.Dequeue();
                LoadPreview(addedItem.WallpaperPath);
            }
        }

        public void PlayVideo(string path)
        {
            // The size is shown only when the file exists, but the source is set and playback
            // reset either way.
            if (File.Exists(path))
            {
                long length = new FileInfo(path).Length;
                txtFileSize.Text = ByteFormatter.FormatSize(length, 2);
            }
            player.Source = path;
            player.ResetAndPlay();
        }


        public static int Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        /// <summary>
        /// isNewWallpaper is true only when called from the Setting button.
        /// </summary>
        private void ApplyPlaybackState(bool isNewWallpaper = false)
        { 
            ((IPlaybackControl)playbackState).SetVolume(Volume);
            viewModel.SetWallpaper(playbackState, isNewWallpaper);
        }
         
        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            playbackState.SetStatus(WallpaperStatus.Stopped);
            ApplyPlaybackState();
            // Runs after the stopped status has been applied, using the same state object.
            viewModel.RemoveWallpaperInfo(playbackState);
        }

        private void BtnSetting_Click(object sender, RoutedEventArgs e)
        {
            // The null-conditional covers the case with no selection; an empty path gets the same
            // warning.
            string path = selectedItem?.WallpaperPath;
            if (string.IsNullOrEmpty(path))
            {
                MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.selectVideoPath), MessageIcon.Warning);
            }
            else
            {
                playbackState.SetStatus(WallpaperStatus.Playing);
                ((IPlaybackControl)playbackState).SetPath(path);
                ((IPlaybackControl)playbackState).SetMute(checkMute.IsChecked == true);
                // Status, path and mute are set before applying; the id is set afterwards, just
                // before the record is added or replaced.
                ApplyPlaybackState(true);
                ((IPlaybackControl)playbackState).SetId(selectedItem.Id);
                viewModel.AddOrReplaceWallpaperInfo(playbackState);
            } 
        } 

        private void CheckMute_Checked(object sender, RoutedEventArgs e)
        {
            // Only status and mute change, so the path and id from the last Setting click stay in
            // the state.
            playbackState.SetStatus(WallpaperStatus.MuteChanged);
            ((IPlaybackControl)playbackState).SetMute(true);
            ApplyPlaybackState(); 
        }

        private void CheckMute_Unchecked(object sender, RoutedEventArgs e)
        {
            playbackState.SetStatus(WallpaperStatus.MuteChanged);
            ((IPlaybackControl)playbackState).SetMute(false);
            ApplyPlaybackState();
        }
        
        private void BtnPickWallpaper_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the picker closes, and it shares the view model's store.
            new WallpaperPickerWindow(viewModel.store) 
            {
                Owner = Window.GetWindow(this) 
            }.ShowDialog();
        }

        private void LoadPreview(string path)
        {
            previewPlayer.Source = new Uri(path);
            // ScrubbingEnabled makes a paused MediaElement render the frame at a new Position.
            // Play followed by Pause opens the media without continuing playback.
            previewPlayer.ScrubbingEnabled = true;
            previewPlayer.Play();
            previewPlayer.Pause();
            //获取帧图片
            previewPlayer.Position = TimeSpan.FromTicks(1);
        }

        private void PreviewPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            //获取视频的宽高，计算缩放比例
            int width = previewPlayer.NaturalVideoWidth / 5;
            int height = previewPlayer.NaturalVideoHeight / 5;
            // A 1920x1080 video, for example, gives a 384x216 element.
            previewPlayer.Width = width;
            previewPlayer.Height = height;

            // The 100 ms wait on a pool thread gives the paused frame time to render. The work is
            // marshalled back with Dispatcher.Invoke because it touches UI elements.
            Task.Run(() =>
            {
                Thread.Sleep(100);
                Dispatcher.Invoke(() => {
                    // One directory per item Id, so each item keeps its own preview.png.
                    string directory = Path.Combine(AppPaths.PreviewCacheDirectory, addedItem.Id);
                    string imagePath = Path.Combine(directory, "preview.png");

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    ElementImageExporter.SaveElementImages(previewPlayer, imagePath);
                    addedItem.PreImagePath = imagePath;
                    addedItem.RaiseStateChanged();
                    viewModel.SaveImages();
                    previewPlayer.Stop();
                    // LoadPreview sets a new source, which raises this handler again, so captures
                    // chain until the queue is empty.
                    if (pendingPreviews.Count > 0)
                    {
                        addedItem = pendingPreviews.Dequeue();
                        LoadPreview(addedItem.WallpaperPath);
                    }
                });
            });
        }
    }
}
