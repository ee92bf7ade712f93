public static partial class FileStorage
{
    public static T GetFromStorageFile<T>(string path, bool json) => Load<T>(path, json);

    public static void SaveFileToStorage(object value, string path, bool json) => Save(value, path, json);
}
