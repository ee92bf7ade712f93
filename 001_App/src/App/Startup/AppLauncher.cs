/*
 * Picks and builds the application's main windows and wires up its theme at startup.
 * CreateWindowFor reads the launch level from the effect settings and returns either the shared
 * main window, a window from LicenseChecker, or a new icon editor. The Singleton property lazily
 * creates that shared window. InitThemesPath registers the Colors theme path, looks up the path
 * for the current launch mode (falling back to the Aero theme), merges it into the application
 * resources, sets the startup URI and runs the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace App.Startup
{
    public class AppLauncher
    {
        private static DesktopShell.MainWindow2 _singleton;
        private static Dictionary<LaunchMode, string> _themesPath;

        static AppLauncher()
        {
            _themesPath = new Dictionary<LaunchMode, string>();
        }

        private static Window CreateIconEditWindow()
        {
            return new IconEditorDialogs.IconEditWindow(CyneBex.Common.Models.IconType.Drive);
        }

        /// <summary>
        /// Default and any unmatched level share one window instance. Win builds a fresh icon
        /// editor on every call.
        /// </summary>
        public static Window CreateWindowFor(EffectSettings settings)
        {
            var launchLevel = settings.GetLaunchLevel();

            if (launchLevel == LaunchLevel.Default)
            {
                return Singleton;
            }

            if (launchLevel == LaunchLevel.Dark)
            {
                return Authorization.LicenseChecker.GetOrCreateMainWindow(true);
            }

            if (launchLevel == LaunchLevel.Win)
            {
                return CreateIconEditWindow();
            }
            return Singleton;
        }

        public static DesktopShell.MainWindow2 Singleton
        {
            get
            {
                // Created on first read. Assigning null makes the next read build a new window.
                if (_singleton == null)
                {
                    _singleton = new DesktopShell.MainWindow2();
                }
                return _singleton;
            }
            set
            {
                _singleton = value;
            }
        }

        /// <summary>
        /// Falls back to the Aero theme when the mode has no entry. For example, until
        /// InitThemesPath adds Colors, every mode resolves to AeroTheme.xaml.
        /// </summary>
        private static string GetThemePath(LaunchMode rt)
        {
            if (_themesPath != null && _themesPath.Keys.Contains(rt))
            {
                return _themesPath[rt];
            }
            return "/Resources/ThemeTypes/AeroTheme.xaml";
        }

        static void InitThemesPath()
        {
            // Dictionary.Add throws on a second call, because the Colors key would already exist.
            _themesPath.Add(LaunchMode.Colors, "/Resources/ThemeTypes/ColorsTheme.xaml");
            string currentThemePath = GetThemePath(VisualEffects.EffectState.GetEffectSettings().GetLaunchMode());

            WpfHost.MainApplication application = WpfHost.MainApplication.Singleton;
            // The theme is merged into the application resources and the window path is the startup URI.
            application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(currentThemePath, UriKind.Relative) });
            application.StartupUri = new Uri("/Resources/ThemeTypes/MainWindow.xaml", UriKind.Relative);
            // Run blocks until the WPF application shuts down.
            application.Run();
        }
    }
}
