namespace CyneBex.Common
{
    public static class ContentDecoder
    {
        /// <summary>
        /// The payload of an inline data location: the text after its first comma.
        /// </summary>
        public static string Decode(string location)
        {
            int comma = location.IndexOf(',');
            return comma < 0 ? location : location.Substring(comma + 1);
        }
    }
}
