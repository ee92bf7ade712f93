using System.Collections.Generic;
using ResourceStrings;
using LanguageChoices;

/// <summary>
/// The languages built into the program. Its texts are the built-in dictionary of the default code, the one
/// ThemeLoader.LoadFallbackTheme merges, which FindResource reads once LoadThemeFile has loaded it by ResourceName;
/// languages added in LanguageOthers follow it.
/// </summary>
public static class ColorLanguageHelper
{
    public static List<ModelSnapshot> List()
    {
        string code = StringTable.GetString(14918);
        return new List<ModelSnapshot> { new ModelSnapshot { Title = code, Values = code, ResourceName = StringTable.GetString(14934) + code + ".xaml" } };
    }
}
