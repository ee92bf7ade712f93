using System;
using System.IO;
using System.Net;
using System.Text;

public static partial class FileHelper
{
    /// <summary>
    /// The text at the address, or null when it cannot be read.
    /// </summary>
    public static string DownloadString(string url)
    {
        try
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Saves the file at the address; false when it cannot be had.
    /// </summary>
    public static bool DownloadFile(string url, string path)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, path);
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
