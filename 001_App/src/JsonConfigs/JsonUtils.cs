using Newtonsoft.Json;

namespace JsonConfigs
{
    public class JsonUtils
    {
        public static string SerializeObject(object value, bool indented) => JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
    }
}
