/*
 * Hosts the main shell window. It wires native file drag-and-drop through a FileDropHandler, hooks
 * the Win32 message loop, opens the settings and account menus, and restores or starts a login
 * once content has loaded. The loaded handler publishes the window handle to ConfigStore and
 * subscribes to two keys: one callback selects a page and the other refreshes the login state.
 * Dropped paths are filtered to existing files and folders. They are then routed by the view
 * model's SelectedIndex to the style plugin, the wallpaper view or a color manager window. Closing
 * is cancelled and the window is handed to the window manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using AccountLogin;
using Client.Login;
using ColorManagement;
using Diagnostics2;
using ResourceStrings;
using ShortcutCommands;
using StylePlugin;
using TimingHooks;
using VisualEffects;
using WindowAnimations;
using ElevatedFileDrop;
using JsonDecoding;
using MessageBusFacade;
using DisplayChangeTracking;
using AppContext = AppSettingsContext.AppContext;
using WindowManager = WindowManagement.WindowManager;
using MainWindowManager = WindowManagement.WindowManager;

namespace DesktopShell
{
    public partial class MainWindow2 : Window
    {
        /// <summary>
        /// Win32 message ID sent when the display resolution changes; HandleWindowMessage matches
        /// it to forward a notification.
        /// </summary>
        private const int WM_DISPLAYCHANGE = 0x007E;

        /// <summary>
        /// Created first in the constructor. It gets the native window in
        /// OnWindowSourceInitialized, reports drops to OnDragEvent and is notified in
        /// OnWindowClose.
        /// </summary>
        private FileDropHandler hook;
        #region DataBind
        private LoginViewModel viewModel;
        #endregion
        #region ContextMenu
        /// <summary>
        /// Both menus are rebuilt by OnLanguageChangeTitlebar, and the click handlers read these
        /// fields each time, so they open the instance built for the current language.
        /// </summary>
        private ContextMenu settingMenu;
        private ContextMenu userMenu;
        #endregion

        #region Constructor
        public MainWindow2()
        {
            hook = new FileDropHandler();
            InitializeComponent();
            // On this message only the menus are rebuilt; the string payload is ignored.
            MessengerHub.GetDefault().Register<string>(this, StringTable.GetString(4820), OnLanguageChangeTitlebar);

            // WPF's own drop handling is off; drops arrive through hook and OnDragEvent instead.
            AllowDrop = false;
            Closing += OnWindowClose;
            SourceInitialized += OnWindowSourceInitialized;
            hook.BindDragEvent(OnDragEvent);
            Loaded += OnContentLoad;
            viewModel = new LoginViewModel();
            DataContext = viewModel;
            settingMenu = viewModel.CreateMainContextMenu();
            userMenu = viewModel.CreateUserContextMenu();
            MainWindowManager.Singleton.UpdateColor();
            // The storyboard is built now but started on Loaded, after OnContentLoad, because that
            // handler was subscribed first.
            if (AppContext.GetInstance().GetSettings().IsAnimationEnabled())
            {
                var storyboardStart = WindowAnimator.ShowWindow(this, WindowAnimator.DefaultAnimation);
                Loaded += (sender, e) =>
                {
                    storyboardStart?.Begin(this);
                };
            }
        }
        #endregion
        #region Private Methods
        #region LanguageManager
        private void OnContentLoad(object sender, RoutedEventArgs e)
        {
            // Publishes the native handle as a decimal string under a ConfigStore key, and the
            // same key is then subscribed with OnExecuteDragEvent.
            ConfigStore.SetValue(StringTable.GetString(4850), WindowManager.GetHandle(this).ToInt32().ToString());

            PerfProbe.Begin(StringTable.GetString(4894));
            ConfigStore.Subscribe(StringTable.GetString(4850), OnExecuteDragEvent, false);
            ConfigStore.Subscribe(StringTable.GetString(4908), OnDragLanguageUpdate, false);
            // An existing session skips auto login and only marks the view model as logged in.
            if (LoginManager.GetInstance().GetCurrentUser() != null)
            {
                viewModel.UpdateLoginState(true);
                return;
            }
            // auto login
            if (LoginSettings.Singleton.AutoLogin)
            {
                // 不阻塞 UI 启动，异常可被感知
                Task
                    .Run(async () =>
                    {
                        // The one-second delay runs on the thread pool, so startup is not held up.
                        // An exception from Login faults the task and is handled by the
                        // continuation.
                        await Task.Delay(1000);
                        LoginSettings.Singleton.Login(false);
                    })
                    .ContinueWith(t =>
                    {
                        // OnlyOnFaulted ensures t.Exception is set, and Flatten unwraps nested
                        // aggregates so each inner error is reported separately.
                        foreach (Exception ex in t.Exception.Flatten().InnerExceptions)
                            ErrorReporter.ShowErrMessage(ex, null);
                    },
                                  TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        private void OnLanguageChangeTitlebar(string title)
        {
            settingMenu = viewModel.CreateMainContextMenu();
            userMenu = viewModel.CreateUserContextMenu();
        }
        #endregion

        private void BtnMainMenu_Click(object sender, RoutedEventArgs e)
        {
            // The menu is anchored below the button on every click because the menu instance may
            // have been replaced.
            settingMenu.PlacementTarget = btnMainMenu;
            settingMenu.Placement = PlacementMode.Bottom;
            settingMenu.IsOpen = true;
        }

        private void BtnMainMenu_Initialized(object sender, EventArgs e)
        {
        }
        #region internal Methods
        /// <summary>
        /// Added as a window hook in OnSourceInitialized. A display change triggers
        /// DisplayChangeNotifier, then every message, that one included, goes to
        /// driveInfo.HandleMessage, whose return value and handled flag become this hook's result.
        /// </summary>
        public IntPtr HandleWindowMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_DISPLAYCHANGE:
                    DisplayChangeNotifier.Notify();

                    break;
            }
            return driveInfo.HandleMessage(hWnd, msg, wParam, lParam, ref handled);
        }
        #endregion
        #region Event
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            PresentationSource ps = PresentationSource.FromVisual(this);
            // Hooks can only be added to an HwndSource; this window's handler and the hotkey
            // service's window procedure are both registered.
            if (ps is HwndSource src)
            {
                src.AddHook(HandleWindowMessage);
                src.AddHook(CommandRegistry.GetHotkeyService().OnWindowProc);
            }
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Hands the native handle to the command registry once content has first rendered.
            CommandRegistry.OnWindowRenderFinish(WindowManager.GetHandle(this));
        }

        private void BtnMin_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnMaximized_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the state. From Normal it becomes Maximized and the padding drops to zero;
            // restoring sets a 15-unit padding on every side.
            WindowState = (WindowState != WindowState.Maximized) ? WindowState.Maximized : WindowState.Normal;

            Padding = WindowState != WindowState.Maximized ? new Thickness(15) : new Thickness();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Every close is cancelled, and the window is passed to the window manager instead of
            // being destroyed.
            e.Cancel = true;
            MainWindowManager.Singleton.AddMainInstanceAsync(this);
        }

        private void OnWindowDrag(object sender, MouseButtonEventArgs e)
        {
            // A press on a Grid sender is marked handled and does not move the window; any other
            // sender starts DragMove.
            if (sender is Grid)
            {
                e.Handled = true;
                return;
            }
            DragMove();
        }

        private void OnAccountMenu(object sender, MouseButtonEventArgs e)
        {
            userMenu.PlacementTarget = btnUserInfo;
            userMenu.Placement = PlacementMode.Bottom;
            userMenu.IsOpen = true;
        }

        private void OnWindowClose(object sender, CancelEventArgs e)
        {
            hook.OnWindowClose();
        }

        private void OnWindowSourceInitialized(object sender, EventArgs e)
        {
            var wih = new WindowInteropHelper(this);
            hook.RegisterDragWindow(HwndSource.FromHwnd(wih.Handle));
            hook.EnableDragAndDrop();
        }

        private void OnDragEvent(object sender, EventArgs e)
        {
            // Only paths that exist as a file or a directory are kept.
            List<string> paths = hook.GetDragDropFiles().Where(item => File.Exists(item) || Directory.Exists(item)).ToList();
            // Index 3 sends the paths to the style plugin and index 4 to the wallpaper view; both
            // return before the color manager path runs.
            if (viewModel.SelectedIndex == 3)
            {
                StyleChangePlugin.ApplyStyleList(paths, false);
                return;
            }
            if (viewModel.SelectedIndex == 4)
            {
                wallpaperView.AddFiles(paths);
                return;
            }
            // Shell-link parsing is enabled only if a dropped path is a link. The effect settings
            // then receive the paths and the drag flag, and a color manager window opens.
            BitmapFactory.EnableParseShellLinkAsFolder(ImageLoader.HasShellLinks(paths));
            EffectState.GetEffectSettings().SetOpenDrag(true);
            EffectState.GetEffectSettings().UpdatePaths(paths);
            WindowManager.OpenWindow(new ColorManagerWindow());
            Dictionary<LaunchMode, List<string>> packageItem = null;
            // packageItem starts null and is filled by reference. A page switch happens only when
            // it holds exactly one entry, judged from the first path: Folder selects 2, Set
            // selects 0, InstallTemp selects 1, and None keeps the page.
            PageTypeResolver.CheckParcelableFile(paths, ref packageItem);
            if (packageItem?.Count == 1)
                switch (PageTypeResolver.FindPackageFileExist(paths[0]))
                {
                    case LaunchMode.None:
                        break;
                    case LaunchMode.Folder:
                        viewModel.SelectedIndex = 2;
                        break;
                    case LaunchMode.Set:
                        viewModel.SelectedIndex = 0;
                        break;
                    case LaunchMode.InstallTemp:
                        viewModel.SelectedIndex = 1;
                        break;
                }
        }

        private void OnExecuteDragEvent(string data)
        {
            // The work runs synchronously on the UI dispatcher because it touches the window
            // manager and the view model.
            Application.Current.Dispatcher?.Invoke(() =>
            {
                MainWindowManager.WindowActivateState(null);
                try
                {
                    // The payload is parsed as JSON EffectSettings. A parse failure or a null
                    // result is caught and shown with the raw data appended.
                    EffectSettings node = JsonHelper.Deserialize<EffectSettings>(data);
                    // A flag of None leaves the page unchanged; any other flag is mapped to a page
                    // index by the view model.
                    if (node.GetClipboardFlag() != LaunchMode.None)
                        viewModel.SelectedIndex = LoginViewModel.MapStatusToIndex(node.GetClipboardFlag());
                }
                catch (Exception ex)
                {
                    ErrorReporter.ShowErrMessage(ex, StringTable.GetString(41702) + data);
                }
            });

        }

        private void OnDragLanguageUpdate(string strMessage)
        {
            // Empty messages are ignored, and a refresh is attempted only when no user is logged
            // in; its result sets the view model's login state.
            if (!string.IsNullOrEmpty(strMessage))
                if (LoginManager.GetInstance().GetCurrentUser() == null)
                {
                    var loginState = LoginManager.RefreshLogin();
                    viewModel.UpdateLoginState(loginState);
                }
        }
        #endregion
        #endregion
    }
}
