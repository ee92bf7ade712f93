namespace KEk2Y5e79fyqnl8o7iO
{
    public static class FInwhke6yswZNGASHaO
    {
        public static T UBPNjmIpcbt<T>(string json) => JsonHelper.Deserialize<T>(json);
    }
}
