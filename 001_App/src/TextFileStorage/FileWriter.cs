using System;
using System.IO;
using System.Text;

namespace TextFileStorage
{
    public class FileWriter
    {
        /// <summary>
        /// Writes or appends the text (UTF-8 unless an encoding is given), making the folder
        /// first. A failure is thrown only when asked to.
        /// </summary>
        public static void WriteText(string path, string text, bool append, Encoding encoding, bool throwOnError)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (append)
                {
                    File.AppendAllText(path, text, encoding ?? Encoding.UTF8);
                }
                else
                {
                    File.WriteAllText(path, text, encoding ?? Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                if (throwOnError)
                {
                    throw;
                }
            }
        }
    }
}
