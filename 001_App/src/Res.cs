using ResourceStrings;

/// <summary>
/// Names, links and pictures of the main window's title and menus. The menu pictures are not part of these
/// sources: they are absent (null), so the menu items show none.
/// </summary>
public static class Res
{
    public static readonly object MenuSettingImage, MenuWebsiteImage, MenuCheckUpdateImage, HelperImage, AboutImage, MenuRepairImage, MenuMoreSettingImage, MenuFeedbackImage;

    public static string AppName => typeof(Res).Assembly.GetName().Name;

    /// <summary>
    /// The account picture: the program's own is not part of these sources, a blank placeholder shipped
    /// in CyneBex.exe stands in for it.
    /// </summary>
    public static string LoginUserImage => "pack://application:,,,/Resources/user.png";

    /// <summary>
    /// The website that the about page's website command opens.
    /// </summary>
    public static string SoftwareWebLink => StringTable.GetString(42506);

    /// <summary>
    /// A message to the mail address of the about page.
    /// </summary>
    public static string MenuFeedback => "mailto:" + StringTable.GetString(27876);

    public const string TitleStatusPrefix = " (";

    public const string TitleStatusSuffix = ")";
}
