using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads values from a JSON text file.
/// </summary>
public class StringBasePath
{
    private readonly string path;

    public StringBasePath(string path)
    {
        this.path = path;
    }

    /// <summary>
    /// The text of key in the object section, else the text of the top-level value name; null when neither is
    /// there or the file is no JSON object.
    /// </summary>
    public string BoundaryLeft(string section, string key, string name)
    {
        try
        {
            JObject json = JObject.Parse(File.ReadAllText(path));
            JToken value = (json[section] as JObject)?[key] ?? json[name];
            return value is JValue ? value.ToString() : null;
        }
        catch (Newtonsoft.Json.JsonException)
        {
            return null;
        }
    }
}
