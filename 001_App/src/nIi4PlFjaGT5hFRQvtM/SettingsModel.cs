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
    }
}
