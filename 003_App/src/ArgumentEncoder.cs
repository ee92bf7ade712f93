using System;
using System.Text;

/// <summary>
/// Turns a command text (JSON or options) into a single base64 token that survives a command
/// line, and back.
/// </summary>
public static class ArgumentEncoder
{
    public static string Encode(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    public static string Decode(string text)
    {
        // Surrounding spaces or quotes from a raw command line are not part of the token.
        return Encoding.UTF8.GetString(Convert.FromBase64String(text.Trim().Trim('"')));
    }

    public static string EncodeBase64(string text) => Encode(text);
}
