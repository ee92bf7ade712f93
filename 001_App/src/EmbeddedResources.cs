using System.IO;

/// <summary>
/// Files built into the program by name; null for a name the program does not hold.
/// </summary>
public static class EmbeddedResources
{
    public static Stream GetStream(string name) => typeof(EmbeddedResources).Assembly.GetManifestResourceStream(name);

    public static byte[] GetBytes(string name)
    {
        using (Stream stream = GetStream(name))
        {
            if (stream == null)
            {
                return null;
            }
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}

/// <summary>
/// SVG images built into the program, as text.
/// </summary>
public static class SvgResources
{
    public static string GetSvg(string name)
    {
        byte[] bytes = EmbeddedResources.GetBytes(name);
        return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
    }
}

/// <summary>
/// The default menu files (the menu program and its JSON) that Reset writes back.
/// </summary>
public static class DefaultFiles
{
    public static byte[] GetExecutable() => EmbeddedResources.GetBytes(ResourceStrings.StringTable.GetString(26408));

    public static byte[] GetJsonFile() => EmbeddedResources.GetBytes(ResourceStrings.StringTable.GetString(26422));
}
