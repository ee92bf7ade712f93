using System.IO;
using CyneBex.Common.Models;
using LaunchModes;
using Newtonsoft.Json;
using ResourceStrings;

/// <summary>
/// Where the style groups and the Explorer menu entries are stored, and their JSON files.
/// Save methods take a file path; null means the default file.
/// </summary>
public static class AppPathProvider
{
    private const string StylesFileName = "Styles.json";

    public static string GetStoragePath() => AppPaths.DataDirectory;

    public static string GetResourcePath() => AppPaths.DataDirectory;

    public static string GetIconFolder() => AppPaths.IconSaveFolder;

    private static string StylesFile => Path.Combine(GetStoragePath(), StylesFileName);

    private static string MenuFile => Path.Combine(GetStoragePath(), StringTable.GetString(26422));

    public static void Initialize()
    {
        Directory.CreateDirectory(GetIconFolder());
        Directory.CreateDirectory(Path.Combine(GetResourcePath(), StringTable.Get(5978)));
    }

    /// <summary>
    /// The style groups; with no file yet, one empty group that every kind of item offers, so the
    /// style chooser has a group to add styles to.
    /// </summary>
    public static IconSource GetJson()
    {
        IconSource styles = Read(StylesFile);
        if (!File.Exists(StylesFile))
        {
            var group = new IconSource();
            group.SetName(Localization2.UiStrings.styleGroup);
            group.SetGroupStyleType(FlagSet.All);
            group.SetChildren(new System.Collections.Generic.List<IconSource>());
            styles.GetChildren().Add(group);
        }
        return styles;
    }

    public static void SaveByJson(IconSource styles, string path) => Write(styles, path ?? StylesFile);

    public static void WriteCombineConfig(IconSource styles, string path) => SaveByJson(styles, path);

    /// <summary>
    /// The Explorer menu entries; with no file yet, a root without entries.
    /// </summary>
    public static IconSource LoadMenu() => Read(MenuFile);

    public static void SaveMenu(IconSource menu, string path) => Write(menu, path ?? MenuFile);

    /// <summary>
    /// The style groups a launch mode offers; any other mode filters nothing.
    /// </summary>
    public static FlagSet ToGroupType(LaunchMode mode)
    {
        switch (mode)
        {
            case LaunchMode.Folder:
                return FlagSet.Folder;
            case LaunchMode.File:
                return FlagSet.File;
            default:
                return FlagSet.NONE;
        }
    }

    private static IconSource Read(string path)
    {
        IconSource root = File.Exists(path) ? JsonConvert.DeserializeObject<IconSource>(File.ReadAllText(path)) : null;
        root = root ?? new IconSource();
        if (root.GetChildren() == null)
        {
            root.SetChildren(new System.Collections.Generic.List<IconSource>());
        }
        return root;
    }

    private static void Write(IconSource data, string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
    }
}
