using System.Collections.Generic;
using ResourceStrings;
using wpTjfOayaLnWXqdsoqM;

/// <summary>
/// The languages built into the program. Its texts fall back to the built-in dictionary of the default code
/// (ThemeLoader.LoadFallbackTheme); languages added in LanguageOthers follow it.
/// </summary>
public static class ColorLanguageHelper
{
    public static List<ModelSnapshot> List()
    {
        string code = StringTable.GetString(14918);
        return new List<ModelSnapshot> { new ModelSnapshot { Title = code, Values = code } };
    }
}
