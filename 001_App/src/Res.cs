using System;
using System.IO;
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
    /// The system's default account picture.
    /// </summary>
    public static string LoginUserImage => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Microsoft\User Account Pictures\user.png");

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
