using Newtonsoft.Json;

namespace WallpaperCore
{
    public static class JsonStringExtensions
    {
        public static T ToDataFromJsonString<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
