using SettingsPersistence;

namespace CyneBex.Common
{
    public static class ObjectStore
    {
        public static T Load<T>(string path, bool json) => FileSerializer.Load<T>(path, json);

        public static void Save(object value, string path, bool json) => FileSerializer.Save(value, path, json);
    }
}
