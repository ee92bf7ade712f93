namespace WallpaperCore
{
    /// <summary>
    /// Reads a command payload in the encoding the main program writes it with (ArgumentEncoder).
    /// </summary>
    public static class Base64
    {
        public static string ToBase64(string text) => ArgumentEncoder.Decode(text);
    }
}
