/*
 * Hosts the wallpaper video: the constructor sizes the window to the primary screen, creates the
 * WallpaperPlayer and keeps the command from the second command-line argument. OnSourceInitialized
 * hands the window handle to the player, lets the start-up command position it and start playback,
 * then attaches the window to the desktop worker window and shows it. Media events loop the video,
 * hide the preview image after a new source opens and insert the desktop reference once.
 * SelfDelete starts a new copy of the executable with the saved command and kills the current
 * process.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using WinF = System.Windows.Forms;

using WallpaperCore;
using WorkerWindowInterop;

namespace WallpaperUi
{
    public partial class MainWindow2
    {
        /// <summary>
        /// Static so SelfDelete can pass the start-up command to the new process.
        /// </summary>
        private static string data;

        internal WallpaperPlayer wallpaper;
        /// <summary>
        /// True until the first MediaOpened, so DesktopReference.Insert runs only once per process.
        /// </summary>
        private bool initInsertReference = true;

        public static void SelfDelete()
        {
            try
            {
                var cur = System.Diagnostics.Process.GetCurrentProcess();
                string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                if (File.Exists(path))
                {
                    // The saved command is placed between two "--restart" markers; the new process
                    // is started before the current one is killed.
                    ProcessRunner.Execute(path, "--restart " + data + " --restart", false);
                }
                // Runs even when the executable file is not found, so the process ends either way.
                cur.Kill();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "restart error");
            }
        }

        public MainWindow2()
        {
            InitializeComponent();
            FitToPrimaryScreen(this);

            Visibility = Visibility.Hidden;
            wallpaper = new WallpaperPlayer(myPlayer);

            // Transparency is enabled only when the system is not a legacy Windows version.
            if (!OsVersionCheck.IsLegacyWindows())
            {
                AllowsTransparency = true;
                Background = Brushes.Transparent;
            }

            string[] args = Environment.GetCommandLineArgs();
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // A fixed sample command replaces the real arguments while a debugger is attached.
                args = new string[] { "Debugger is Attached!", "{\"play_target\":1,\"allow_background_color\":1,\"ids\":[\"NYT7j7bLfy39LwpN3atWAQ\"],\"contents\":[{\"content_id\":\"NYT7j7bLfy39LwpN3atWAQ\",\"path\":\"/home/user/ペット ドキュメント (online-video-cutter.com).mp4\",\"frame_size\":\"0x0x2160x3840\"}],\"frame_streams\":[]}" };
            }

            // args[0] is the executable path, so without a command argument the application ends.
            if (args.Length < 2)
            {
                Application.Current.Shutdown();
                return;
            }
            data = args[1];

            // A window whose Visibility was set is not shown by the start-up, so its handle is made
            // here: OnSourceInitialized then attaches it to the desktop and shows it.
            new WindowInteropHelper(this).EnsureHandle();
        }

        private void myPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Rewinding and playing on MediaEnded loops the video endlessly.
            myPlayer.Position = TimeSpan.Zero;
            myPlayer.Play();
        }

        private void myPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {

            // A worker thread waits 100 ms and then hides the preview on the UI thread, so the
            // captured frame stays up briefly after the new source opens.
            Task.Run(new Action(delegate ()
            {
                System.Threading.Thread.Sleep(100);
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate ()
                {
                    previewImage.Visibility = Visibility.Hidden;
                }));
            }));

            if (initInsertReference)
            {
                initInsertReference = false;
                DesktopReference.Insert();
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            var hwndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (hwndSource != null)
            {
                var hwndTarget = hwndSource.CompositionTarget;
                if (hwndTarget != null)
                {
                    // Forces software rendering for this window's content.
                    hwndTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }

            base.OnSourceInitialized(e);

            // The handle exists here because the base call has run and the constructor forced its
            // creation.
            var handle = new WindowInteropHelper(this).Handle;
            WallpaperPlayer.SetWindowHandle(handle);

            if (!string.IsNullOrEmpty(data))
            {
                // When parsing fails, the player is not positioned but the window is still
                // attached below.
                var contents = wallpaper.ParseCommand(data);
                if (contents != null)
                {
                    wallpaper.ActivateDisplay(contents);
                    DebugLog.Notice("Player ID: " + ((CommandPayload)contents).GetPlayerID().ToString());
                }
            }

            // The window stays hidden unless it is attached to the desktop worker window.
            if (WorkerWindow.TryAttach(handle))
            {
                Visibility = Visibility.Visible;
                WorkerWindow.SetPopupStyle(handle);
            }
        }

        internal void FitToPrimaryScreen(Window window)
        {
            // Bounds, not the working area, so the window also covers the taskbar region.
            var area = WinF.Screen.PrimaryScreen.Bounds;
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Top = area.Top;
            window.Left = area.Left;
            window.Height = area.Height;
            window.Width = area.Width;
        }

        internal void CapturePreview()
        {
            // 解像度を取得。
            int width = (int)myPlayer.ActualWidth;
            int height = (int)myPlayer.ActualHeight;

            RenderTargetBitmap target;
            // Captures at the player's current size at 96 dpi, so the bitmap maps one pixel per
            // device-independent unit.
            target = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);

            target.Render(myPlayer);
            previewImage.Source = BitmapFrame.Create(target);
            // The preview takes the window's own visibility, which is Visible once the window has
            // been attached.
            previewImage.Visibility = Visibility;
        }
    }
}
