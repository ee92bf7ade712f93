using CyneBex.Icons;

namespace CyneBex.Common
{
    public class FileUtils
    {
        public static void SaveAsBmp(IconImage image, string path) => image.SaveToFile(path);

        public static IconImage ImageFrmIndex(IconPathEntry entry) => ImageUtils.GetImageFromFile(entry.FilePath, entry.IconIndex);
    }
}
