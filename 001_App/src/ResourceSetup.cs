using System.Linq;
using Bootstrap;
using LanguageChoices;

/// <summary>
/// The text resources of the settings page: the string table and the built-in language its texts fall back to.
/// </summary>
public static class ResourceSetup
{
    public static void Initialize() => Bootstrapper.Initialize();

    /// <summary>
    /// The built-in language (the first one), which SettingsModel keeps as its internal language.
    /// </summary>
    public static ModelSnapshot GetResources() => ColorLanguageHelper.List().First();
}
