using Newtonsoft.Json;

namespace CyneBex.Common
{
    public static class JsonHandler
    {
        public static string ToJsonString(object value, bool indented)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
        }
    }
}
