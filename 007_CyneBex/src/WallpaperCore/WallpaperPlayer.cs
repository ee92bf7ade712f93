/*
 * Drives one MediaElement from JSON commands that arrive either as the start-up argument or as
 * messages on a shared channel, and moves the window onto the screen the command picks.
 * ParseCommand decodes and parses the text, HandleMessage drops commands for other player IDs, and
 * ChangeWallWindowUIAccordingToPlayTarget turns the command kind into play, stop, mute or exit.
 * The static id and window handle are shared state: SetWindowHandle must run before
 * ActivateDisplay, because PositionWindow reads the handle, and ActivateDisplay sets the id that
 * later messages are matched against.
 */
using System;
using System.Linq;
using System.Windows.Controls;

using DesktopHost;
using WorkerWindowInterop;
using WallpaperUi;

namespace WallpaperCore
{
    class WallpaperPlayer
    {
        readonly private MediaElement myPlayer;
        /// <summary>
        /// Last source given to PlayVideo; a different new path triggers a preview capture before
        /// switching.
        /// </summary>
        string lastPath;
        private static IntPtr windowHandle = IntPtr.Zero;
        /// <summary>
        /// Player ID, 1 until ActivateDisplay reads it from the start-up command; it filters
        /// messages and picks the screen in tileWindows.
        /// </summary>
        static int id = 1;
        internal static string activeDisplayName;

        public WallpaperPlayer(MediaElement o)
        {
            Launcher.Start();
            // Every message on the shared "WallpaperPlayer" channel reaches OnMessageReceived.
            MessageChannel.Subscribe("WallpaperPlayer", new Action<string>(OnMessageReceived), false);

            myPlayer = o;
        }
        /// <summary>
        /// Returns null instead of throwing when decoding or JSON parsing fails, so callers need
        /// only a null check; isEncoded false skips the ArgumentEncoder step for plain JSON.
        /// </summary>
        internal ParsedCommand ParseCommand(string jsonString, bool isEncoded = true)
        {
            ParsedCommand contents;
            try
            {
                string source = jsonString;
                if (isEncoded)
                {
                    source = ArgumentEncoder.Decode(jsonString);
                    Logger.Info(source);
                }

                contents = source.ToDataFromJsonString<ParsedCommand>();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to parse command: " + jsonString);
                return null;
            }

            return contents;
        }
        internal void ActivateDisplay(ParsedCommand contents)
        {
            // Stored before PositionWindow, which uses it to choose the screen.
            id = ((CommandPayload)contents).GetPlayerID();
            // The main program finds the player of a screen by this channel and then sends its
            // commands instead of starting another player (WallpaperViewModel.SetWallpaper).
            MessageChannel.Subscribe(ResourceStrings.StringTable.GetString(27048) + id, _ => { });
            PositionWindow();
            ChangeWallWindowUIAccordingToPlayTarget(contents);
        }

        private void HandleMessage(string data, bool isEncoded = true)
        {
            ParsedCommand contents = ParseCommand(data, isEncoded);
            // Several players can share one channel because a command is acted on only when its
            // player ID equals this process's id.
            if (contents == null || ((CommandPayload)contents).GetPlayerID() != id)
            {
                return;
            }
            if (contents.GetPlayTarget() == CommandKind.Exit)
            {
                Exit();
            }
            ChangeWallWindowUIAccordingToPlayTarget(contents);
        }

        void ChangeWallWindowUIAccordingToPlayTarget(ParsedCommand contents)
        {
            CommandKind target = contents.GetPlayTarget();
            switch (target)
            {
                // Mute state is applied first, then the first checked path of the command is
                // played.
                case CommandKind.PlayOnlyOneVideo:
                    {
                        SetColorProcessMuteState(contents);
                        PlayVideo(((CommandPayload)contents).TakeFirstPathWithinIdFromContentsAfterCheck());
                    }
                    break;
                case CommandKind.StopVideoPlayback:
                    {
                        ResetPlayback();
                    }
                    break;
                case CommandKind.Exit:
                    {
                        Exit();
                    }
                    break;
                case CommandKind.ColorMute:
                    {
                        SetColorProcessMuteState(contents);
                    }
                    break;
                default:
                    break;
            }
        }
        private static void Exit()
        {
            // Application shutdown waits for WorkerWindow.Placeholder and a 30 ms pause.
            WorkerWindow.Placeholder();
            System.Threading.Thread.Sleep(30);
            System.Windows.Application.Current.Shutdown();
        }

        public void PlayVideo(string path)
        {
            // On a switch to another file the current frame is paused and copied into the window's
            // preview image, so the old picture stays visible while the new source loads;
            // MediaOpened hides it again.
            if (!string.IsNullOrEmpty(lastPath) && lastPath != path)
            {
                myPlayer.Pause();

                var window = System.Windows.Window.GetWindow(myPlayer) as MainWindow2;
                window.CapturePreview();
            }

            myPlayer.Stop();
            // RelativeOrAbsolute lets a plain file path as well as a full URI be used.
            myPlayer.Source = new Uri(path, UriKind.RelativeOrAbsolute);
            myPlayer.Play();

            lastPath = path;
        }

        public void ResetPlayback()
        {

            // With scrubbing on, moving Position while paused renders that frame, so the player
            // shows the start of the video before stopping.
            myPlayer.ScrubbingEnabled = true;
            myPlayer.Pause();
            myPlayer.Position = System.TimeSpan.FromTicks(1);
            myPlayer.Stop();
        }

        private void SetColorProcessMuteState(CommandPayload contents)
        {
            // The command's allow_background_color value becomes the mute flag.
            myPlayer.IsMuted = contents.GetAllowBackgroundColor();
        }

        public static IntPtr GetWindowHandle() {
            return windowHandle;
        }

        public static void SetWindowHandle(IntPtr handle) {
            windowHandle = handle;
        }

        internal static void PositionWindow() {
            System.Drawing.Rectangle r = tileWindows(id);
            WorkerWindowInterop.NativeMethods.insertReference(GetWindowHandle(), r.X, r.Y, r.Width, r.Height, false);
        }
        /// <summary>
        /// One screen: the first visible one's bounds are returned unchanged. Otherwise id is a
        /// 1-based index into the list, falling back to the first visible screen when out of range,
        /// and the bounds are shifted so the leftmost and topmost screens start at 0. Example:
        /// screens at X -1920 and 0 with id 2 give X = 0 + 1920 = 1920.
        /// </summary>
        private static System.Drawing.Rectangle tileWindows(int id = 1)
        {
            var handlersData = ProcessMonitor.GetProcessInfoList();

            ProcessInfo handler = handlersData.FirstOrDefault(x => x.IsVisible());
            if (handlersData.Count == 1) {
                activeDisplayName = handler.GetName();
                return handler.volumeBound();
            }

            // Ascending order, so maxX holds the screen with the smallest X and minY the one with
            // the smallest Y.
            var maxX = handlersData.OrderBy(x => x.volumeBound().X).ToArray()[0];
            var minY = handlersData.OrderBy(x => x.volumeBound().Y).ToArray()[0];

            if (0 < id && id <= handlersData.Count())
            {
                handler = handlersData[id - 1];
            }
            activeDisplayName = handler.GetName();

            int xPosition = handler.volumeBound().X + Math.Abs(maxX.volumeBound().X);
            int yPosition = handler.volumeBound().Y + Math.Abs(minY.volumeBound().Y);

            int width = handler.volumeBound().Width;
            int height = handler.volumeBound().Height;
            return new System.Drawing.Rectangle(xPosition, yPosition, width, height);
        }

        void OnMessageReceived(string data)
        {

            // HandleMessage touches the MediaElement and may shut the application down, so it runs
            // on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(() => { HandleMessage(data, true); });
        }
    }
}
