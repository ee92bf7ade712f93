using Newtonsoft.Json;

namespace KEk2Y5e79fyqnl8o7iO
{
    public class FInwhke6yswZNGASHaO
    {
        public static T UBPNjmIpcbt<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
