/*
 * Reads data files from the "json" folder under the application base directory; the static
 * constructor sets that path once. LoadSettings reads colors.css with the default encoding and
 * passes it through ContentReader.zQuNDhB6DMw. If the file is missing, it shows a message box and
 * returns null. LoadNotes reads colors.json as UTF-8, or returns null without a message.
 */
using System;
using System.IO;
using System.Windows;
using DebuggerDetection;

namespace TextFileStorage;

public class ConfigFile
{
    private static readonly string dataFolder;

    internal static string LoadSettings()
    {
        string? text = null;
        string text2 = "colors.css";
        string text3 = Path.Combine(dataFolder, text2);
        if (File.Exists(text3))
        {
            using StreamReader streamReader = new StreamReader(text3, System.Text.Encoding.Default);
            text = streamReader.ReadToEnd();
            text = ContentReader.zQuNDhB6DMw(text);
        }
        else
        {
            global::System.Windows.Forms.MessageBox.Show("CSS Not found: " + text3 + ". Check permission and try again.");
        }
        return text;
    }

    internal static string LoadNotes()
    {
        string? result = null;
        string path = dataFolder + "\\colors.json";
        if (File.Exists(path))
        {
            using StreamReader streamReader = new StreamReader(path, System.Text.Encoding.UTF8);
            result = streamReader.ReadToEnd();
        }
        return result;
    }

    internal static bool Refresh()
    {
        bool result = false;
        // The return value is discarded; result stays false.
        RuntimeMode.IsDebuggerAttached();
        return result;
    }

    static ConfigFile()
    {
        dataFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "json");
    }
}
