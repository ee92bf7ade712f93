/// <summary>
/// The main program's name for the settings file store (FileSerializer).
/// </summary>
public static partial class FileStorage
{
    public static T Load<T>(string path, bool json) => SettingsPersistence.FileSerializer.Load<T>(path, json);

    public static void Save(object value, string path, bool json) => SettingsPersistence.FileSerializer.Save(value, path, json);

    public static void SaveJson(object value, string path, bool json) => Save(value, path, json);
}
