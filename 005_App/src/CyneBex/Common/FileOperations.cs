using System.IO;

namespace CyneBex.Common
{
    public static class FileOperations
    {
        public static void DeleteFile(string path)
        {
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }
}
