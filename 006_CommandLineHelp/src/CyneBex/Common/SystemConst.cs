namespace CyneBex.Common
{
    public class SystemConst
    {
        public const string DOT = ".";

        public const string TEXT_DIVIDE = "_";

        // Appended to a bare drive letter: "E" becomes the drive root "E:\".
        public const string IMAGE_DIRECTORY_NAME = ":\\";

        public const string FOLDER_ICON_NAME = "folder.ico";

        // A style holding a path separator names an icon file rather than a colour.
        public const string MOST_LAST_PATH_FLAG = "\\";
    }
}
