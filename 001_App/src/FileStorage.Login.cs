public static partial class FileStorage
{
    public static T DesConfig<T>(string path, bool json) => Load<T>(path, json);

    public static void SerializeObjectToFile(object value, string path, bool json) => Save(value, path, json);
}
