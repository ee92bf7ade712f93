namespace CyneBex.Common
{
    public class MimeUtils
    {
        public const string EXT_ICO = ".ico";
    }
}
