using Newtonsoft.Json;

namespace JsonDecoding
{
    public class JsonParseHelper
    {
        public static T UBPNjmIpcbt<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
