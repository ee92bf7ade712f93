namespace TextFileStorage
{
    /// <summary>
    /// The product's encoding of its stylesheet and update description files is not part of
    /// these sources; their text is read as it is.
    /// </summary>
    public class ContentReader
    {
        public static string zQuNDhB6DMw(string text) => text;

        public static string xxlND6E8rNx(string text) => zQuNDhB6DMw(text);
    }
}
