using System.Collections.Generic;
using CyneBex.Common.Models;
using wpTjfOayaLnWXqdsoqM;

namespace nIi4PlFjaGT5hFRQvtM
{
    /// <summary>
    /// The program's settings as the settings window edits them.
    /// </summary>
    public class SettingsModel : ViewModelBase
    {
        public ModelSnapshot InternalLanguage { get; set; }

        public ModelSnapshot SelectedLanguage { get; set; }

        public ModelSnapshot ExternalLanguageModel => SelectedLanguage;

        /// <summary>
        /// The configured shortcuts that CommandRegistry binds to hotkeys.
        /// </summary>
        public List<HotKeyItem> ConfigColors { get; set; } = new List<HotKeyItem>();
    }
}
