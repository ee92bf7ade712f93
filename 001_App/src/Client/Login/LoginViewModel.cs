/*
 * Backs the login panel of a WPF client: it tracks whether a user is logged in, shows the matching
 * visibility state, keeps the window title in step with registration status and builds the main
 * and user context menus. The constructor subscribes to the messenger hub for login status events
 * and starts background startup work on the thread pool. A bool event drives UpdateLoginState,
 * which swaps the two visibility properties and, on logout, signs out and refreshes user controls.
 * A license request event is marshalled to the UI dispatcher to rewrite the title and raise
 * IsRegister. The two menu builders share one static cached item style.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using CyneBex.Common;
using App.Text;
using App.UserInfo;
using Auth.Login;
using Auth.Verification;
using BlankWindows;
using Dialogs2;
using LicenseContracts;
using LicenseHelper;
using Localization2;
using MenuEditor;
using MessageEnums;
using Permissions2;
using RepairTool.Views;
using SessionHub;
using SettingsWindows;
using ShellIntegration;
using UpdateService;
using ViewModelWindows;
using VisualEffects;
using AppContext = AppSettingsContext.AppContext;
using WindowManager = WindowManagement.WindowManager;

namespace Client.Login
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Index into the launch mode tabs, set from the saved effect settings via
        /// MapStatusToIndex.
        /// </summary>
        private int _selectedIndex;
        private string _title;
        private Visibility _loginVisibility;
        /// <summary>
        /// Cached item style shared by both menu builders; it is filled only by
        /// CreateMainContextMenu.
        /// </summary>
        private static Style _contextMenuStyle;
        private ImageSource _userImage;
        private ICommand _loginCommand;
        private ICommand _registerCommand;
        private Visibility _noLoginVisibility;

        public LoginViewModel()
        {
            _loginVisibility = Visibility.Collapsed;
            _userImage = new BitmapImage(new Uri(Res.LoginUserImage, UriKind.RelativeOrAbsolute));
            _title = GetDefaultTitle();
            // Two listeners share the same event name: one takes a bool payload for login or
            // logout, the other an ILicenseRequest payload for registration status.
            MessengerHub.Instance().RegisterListener<bool>(this, EventNames.LoginStatusChange, success => UpdateLoginState(success));
            MessengerHub.Instance().RegisterListener<ILicenseRequest>(this, EventNames.LoginStatusChange, OnLoginStatusChange);
            // Startup checks and the install prompt run on a pool thread so the constructor
            // returns without waiting for them.
            Task.Run(() => RunStartupTasks());
            _selectedIndex = MapStatusToIndex(EffectState.GetEffectSettings().GetLaunchMode());
            RegisterCommand = new RelayCommand(ShowRegister);
            LoginCommand = new RelayCommand(() => WindowManager.Show(new LoginWindow()));
        }

        /// <summary>
        /// Unregisters this instance from the hub when the finalizer runs.
        /// </summary>
        ~LoginViewModel()
        {
            MessengerHub.Instance().UnRegisterListener(this);
        }

        /// <summary>
        /// With the default true, the logged-in panel is shown; with false, the logged-out panel is
        /// shown and the session is ended before the refresh.
        /// </summary>
        public void UpdateLoginState(bool login = true)
        {
            if (login)
            {
                NoLoginVisibility = Visibility.Collapsed;
                LoginVisibility = Visibility.Visible;
            }
            else
            {
                NoLoginVisibility = Visibility.Visible;
                LoginVisibility = Visibility.Collapsed;
                LoginManager.Instance().Logout();
            }
            // Refresh receives the same flag, so it refreshes user controls after login and logs
            // them out after logout.
            Refresh(login);
        }

        private void Refresh(bool login = true)
        {
            // Only proceeds when IsLimit returns true; otherwise user controls are not touched.
            if (!UpdateStore.Instance().IsLimit())
            {
                return;
            }
            // Runs the async refresh or logout on the thread pool without awaiting it, so the
            // caller returns at once.
            Task.Run(async () =>
                {
                    if (login)
                    {
                        await UserControlManager.RefreshAsync();
                    }
                    else
                    {
                        await UserControlManager.LogoutAsync();
                    }
                });
        }

        private void ShowRegister()
        {
            WindowManager.Show(new VerificationWindow());
        }

        private void SchedulePromptInstall()
        {
            // Runs the prompt after a delay of 2000 passed to DelayedTask.
            DelayedTask.Run(() =>
            {
                if (AppContext.Instance().GetConfig().HasAskedInstall())
                {
                    return;
                }
                // The asked flag is set and saved before the question appears, so the prompt is
                // shown once at most, even when the user answers No.
                AppContext.Instance().GetConfig().SetAskedInstall(true);
                AppContext.SaveConfig();
                // Asks only when the trial check returns false; a Yes answer registers the shell
                // context menu.
                if (!PermissionChecks.IsTrialAllowed() && MessageBoxHelper.ShowQuestion(StringExtensions.ResolveText(UiStrings.menuInstalAsk)) == MessageBoxResult.Yes)
                {
                    ContextMenuRegistrar.Register(true, true);
                }
            }, 2000);
        }

        /// <summary>
        /// Closes background processes, starts the icon repair and resets the menu editor, in that
        /// order.
        /// </summary>
        private static void Check()
        {
            BackgroundService.CloseAllProcessBg();
            SystemIcons.StartRepair();
            MenuEditorViewModel.Reset();
        }

        private void RunStartupTasks()
        {
            // Check runs first, then the delayed install prompt is scheduled.
            Check();
            SchedulePromptInstall();
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                // Raises the change for Title by name, taken from the expression, so bindings show
                // the new title.
                OnPropertyChanged(() => Title);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged(() => SelectedIndex);
            }
        }

        /// <summary>
        /// Computed on each read from the session config with no backing field, so
        /// OnLoginStatusChange must raise the change by hand.
        /// </summary>
        public bool IsRegister
        {
            get
            {
                return SessionState.ConfigReader.IsRegister();
            }
        }

        /// <summary>
        /// Maps launch mode to tab index: Asia gives 2, North 0, South 1; any other value keeps the
        /// starting 0.
        /// </summary>
        public static int MapStatusToIndex(LaunchMode area)
        {
            int num = 0;
            switch (area)
            {
                case LaunchMode.Asia:
                    num = 2;
                    break;
                case LaunchMode.North:
                    num = 0;
                    break;
                case LaunchMode.South:
                    num = 1;
                    break;
            }
            return num;
        }

        private string GetDefaultTitle()
        {
            return Res.AppName;
        }

        internal ContextMenu CreateMainContextMenu()
        {
            // The item style is looked up once and then reused from the static field by later
            // calls.
            if (_contextMenuStyle == null)
            {
                _contextMenuStyle = (Style)Application.Current.FindResource("MenuItemCustomDefine");
            }
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Padding = new Thickness(0.0);
            // Both style keys must exist in the application resources; FindResource throws when a
            // key is missing.
            contextMenu.Style = (Style)Application.Current.FindResource("ContextMenuCustomDefine");
            Style style = _contextMenuStyle;
            MenuItem item = new MenuItem();
            item.Header = StringExtensions.ResolveText(UiStrings.menuSetting);
            item.Icon = Res.MenuSettingImage;
            item.Style = style;
            MenuItem item2 = new MenuItem();
            item2.Icon = Res.MenuWebsiteImage;
            item2.Style = style;
            item2.Header = StringExtensions.ResolveText(UiStrings.menuWebsite);
            MenuItem item3 = new MenuItem();
            item3.Header = StringExtensions.ResolveText(UiStrings.menuCheckUpdate);
            item3.Icon = Res.MenuCheckUpdateImage;
            item3.Style = style;
            MenuItem item4 = new MenuItem();
            item4.Header = StringExtensions.ResolveText(UiStrings.menuHelper);
            item4.Icon = Res.HelperImage;
            item4.Style = style;
            MenuItem item5 = new MenuItem();
            item5.Header = StringExtensions.ResolveText(UiStrings.menuAbout);
            item5.Icon = Res.AboutImage;
            item5.Style = style;
            MenuItem item6 = new MenuItem();
            item6.Header = StringExtensions.ResolveText(UiStrings.menuRepair);
            item6.Icon = Res.MenuRepairImage;
            item6.Style = style;
            MenuItem item7 = new MenuItem();
            item7.Header = StringExtensions.ResolveText(UiStrings.menuMoreSetting);
            item7.Icon = Res.MenuMoreSettingImage;
            item7.Style = style;
            MenuItem item8 = new MenuItem();
            item8.Header = StringExtensions.ResolveText(UiStrings.menuFeedback);
            item8.Icon = Res.MenuFeedbackImage;
            item8.Style = style;
            // Each click handler opens a window or starts a process; none of them waits for the
            // result.
            item6.Click += delegate
            {
                WindowManager.Show(new MainWindow2());
            };
            item3.Click += delegate
            {
                UpdateManager.RunUpdateCheckAsync();
            };
            item4.Click += delegate
            {
                // Opens the help file with its associated program when present, and shows a
                // warning otherwise.
                if (File.Exists(AppPaths.HelpFile))
                {
                    Process.Start(AppPaths.HelpFile);
                    return;
                }
                MessageBoxHelper.Show(StringExtensions.ResolveText(UiStrings.helpFileNotExit), MessageIcon.Warning);
            };
            item.Click += delegate
            {
                WindowManager.Show(new SettingsWindow());
            };
            item5.Click += delegate
            {
                WindowManager.ShowAbout();
            };
            item2.Click += delegate
            {
                // Process.Start with a link string hands it to the shell, which opens the default
                // handler.
                Process.Start(Res.SoftwareWebLink);
            };
            item7.Click += delegate
            {
                WindowManager.Show(new BlankWindow());
            };
            item8.Click += delegate
            {
                Process.Start(Res.MenuFeedback);
            };
            // Menu order is settings, more settings, repair, a separator, then website, feedback,
            // update check and about.
            contextMenu.Items.Add(item);
            contextMenu.Items.Add(item7);
            contextMenu.Items.Add(item6);
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(item2);
            contextMenu.Items.Add(item8);
            contextMenu.Items.Add(item3);
            contextMenu.Items.Add(item5);
            return contextMenu;
        }

        internal ContextMenu CreateUserContextMenu()
        {
            ContextMenu contextMenu = new ContextMenu();
            contextMenu.Padding = new Thickness(0.0);
            contextMenu.Style = (Style)Application.Current.FindResource("ContextMenuCustomDefine");
            // The item style comes from the static cache filled by CreateMainContextMenu, so that
            // method must run before this one for these items to get it.
            Style contextMenuStyle = _contextMenuStyle;
            MenuItem menuItem = new MenuItem();
            menuItem.Header = StringExtensions.ResolveText(UiStrings.userSetting);
            menuItem.Icon = Res.MenuSettingImage;
            menuItem.Style = contextMenuStyle;

            MenuItem menuItem2 = new MenuItem();
            menuItem2.Icon = Res.MenuWebsiteImage;
            menuItem2.Style = contextMenuStyle;
            menuItem2.Header = StringExtensions.ResolveText(UiStrings.changePassword);

            MenuItem menuItem3 = new MenuItem();
            menuItem3.Header = StringExtensions.ResolveText(UiStrings.logout);
            menuItem3.Icon = Res.MenuCheckUpdateImage;
            menuItem3.Style = contextMenuStyle;

            menuItem.Click += delegate
            {
                WindowManager.Show(new UserInfoWindow());
            };
            menuItem2.Click += delegate
            {
                WindowManager.Show(new ViewModelWindow());
            };
            menuItem3.Click += delegate
            {
                // Logout goes through UpdateLoginState so the visibility swap, session logout and
                // control refresh all happen together.
                UpdateLoginState(login: false);
            };
            contextMenu.Items.Add(menuItem);
            contextMenu.Items.Add(menuItem2);
            contextMenu.Items.Add(new Separator());
            contextMenu.Items.Add(menuItem3);
            return contextMenu;
        }

        public ImageSource UserImage
        {
            get
            {
                return _userImage;
            }
            // The setter raises no change, so bindings keep showing the image they first read.
            set
            {
                _userImage = value;
            }
        }

        public ICommand LoginCommand
        {
            get
            {
                return _loginCommand;
            }
            // Set once in the constructor; no change is raised, so replacing it later is not seen
            // by bindings.
            set
            {
                _loginCommand = value;
            }
        }

        public ICommand RegisterCommand
        {
            get
            {
                return _registerCommand;
            }
            set
            {
                _registerCommand = value;
            }
        }

        public Visibility LoginVisibility
        {
            get
            {
                return _loginVisibility;
            }
            set
            {
                _loginVisibility = value;
                // Raised by string name, which must match the property name for bindings to
                // update.
                OnPropertyChanged("LoginVisibility");
            }
        }

        public Visibility NoLoginVisibility
        {
            get
            {
                return _noLoginVisibility;
            }
            set
            {
                _noLoginVisibility = value;
                OnPropertyChanged("NoLoginVisibility");
            }
        }

        private void OnLoginStatusChange(ILicenseRequest info)
        {
            // BeginInvoke queues the work onto the UI thread, since it changes bound properties
            // and Title.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateTitle(info.IsRegister());
                OnPropertyChanged(() => IsRegister);
                // The start notice flag is set and saved only the first time, so later status
                // events leave the config unchanged.
                if (!AppContext.Instance().GetConfig().HasShowStartNotice())
                {
                    AppContext.Instance().GetConfig().SetShowStartNotice(true);
                    AppContext.SaveConfig();
                }
            }));
        }

        /// <summary>
        /// Builds the title from the app name, a prefix, the status text and a suffix; for a
        /// registered user the status is the registered text, so the title is AppName + prefix +
        /// that text + suffix.
        /// </summary>
        private void UpdateTitle(bool registered)
        {
            string status = StringExtensions.ResolveText(UiStrings.noReg);
            if (registered)
            {
                status = StringExtensions.ResolveText(UiStrings.hadReg);
            }
            Title = GetDefaultTitle() + Res.TitleStatusPrefix + status + Res.TitleStatusSuffix;
        }
    }
}
