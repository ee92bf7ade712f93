using System.Collections.Generic;
using CyneBex.Common.Models;
using LanguageChoices;

namespace SettingsEditing
{
    /// <summary>
    /// The program's settings as the settings window edits them; a new instance holds the defaults.
    /// </summary>
    public class SettingsModel : ViewModelBase
    {
        public ModelSnapshot InternalLanguage { get; set; } = ResourceSetup.GetResources();

        public ModelSnapshot SelectedLanguage { get; set; } = ResourceSetup.GetResources();

        public ModelSnapshot ExternalLanguageModel => SelectedLanguage;

        public FontSizeItem SelectedFontSize { get; set; } = new FontSizeItem { Values = "Medium" };

        /// <summary>
        /// The configured shortcuts that CommandRegistry binds to hotkeys.
        /// </summary>
        public List<HotKeyItem> ConfigColors { get; set; } = new List<HotKeyItem>();

        public bool RightMenu { get; set; } = true;

        public bool MyComputer { get; set; } = true;

        public bool LeftNavigation { get; set; } = true;

        public bool AutoRun { get; set; }

        public bool ApplyAnimation { get; set; } = true;

        public IconLocalType IconLocaltype { get; set; } = IconLocalType.Owner;

        private string iconLocalPath;

        /// <summary>
        /// Raises its change, since the settings page's folder picker sets it.
        /// </summary>
        public string IconLocalPath { get => iconLocalPath; set => SetProperty(ref iconLocalPath, value); }

        public int MenuStyle { get; set; }

        public int MenuPosition { get; set; }

        public bool ShowMenuIcon { get; set; } = true;

        public string MenuTitle { get; set; }

        public string HotKey { get; set; }

        public int OpenMode { get; set; }

        public string ThemeColor { get; set; }

        public double MenuOpacity { get; set; } = 1;

        public bool AutoStart { get; set; }

        public bool InstallState { get; set; }

        public string PromptInfo { get; set; }

        public bool TrialAllowed { get; set; }

        public bool FormatAllowed { get; set; }

        public bool RegistrationAllowed { get; set; }

        /// <summary>
        /// File types given the program's icons; the switch turns them on as a whole.
        /// </summary>
        public bool FileIcon { get; set; }

        public List<IconItemView> FileIconList { get; set; } = new List<IconItemView>();

        public List<ShortcutItem> ShortcutItems { get; set; } = new List<ShortcutItem>();

        public bool IsAnimationEnabled() => ApplyAnimation;

        public bool GetRightMenu() => RightMenu;

        public bool IsMyComputerEnabled() => MyComputer;

        public bool IsLeftNavigationEnabled() => LeftNavigation;

        public bool IsAutoRun() => AutoRun;

        public List<HotKeyItem> GetConfigColors() => ConfigColors;

        public ModelSnapshot GetSelectedLanguage() => SelectedLanguage;

        public ModelSnapshot GetInternalLanguage() => InternalLanguage;

        public void SetResources(ModelSnapshot internalLanguage) => InternalLanguage = internalLanguage;

        public bool IsFileIconEnabled() => FileIcon;

        public List<IconItemView> GetFileIconList() => FileIconList;
    }
}
