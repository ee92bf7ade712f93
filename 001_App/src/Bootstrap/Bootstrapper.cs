namespace Bootstrap
{
    /// <summary>
    /// Start-up of the string table before its first read; the stand-in table
    /// (ResourceStrings.StringTable) needs nothing set up.
    /// </summary>
    public static class Bootstrapper
    {
        public static void Initialize()
        {
        }

        public static void PeygaVszQ70Ud() => Initialize();
    }
}
