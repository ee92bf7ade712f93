using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Telemetry
{
    /// <summary>
    /// The user's remembered registration values, kept in a file in the user's application data;
    /// values asked to be protected are encrypted for this Windows user.
    /// </summary>
    public class EventTracker
    {
        private static readonly string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), typeof(EventTracker).Assembly.GetName().Name, "register.json");

        private static readonly Dictionary<string, string> values = Load();

        private static Dictionary<string, string> Load()
        {
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
        }

        public static void WriteValue(string key, string value, bool protect)
        {
            if (protect && !string.IsNullOrEmpty(value))
            {
                value = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser));
            }
            values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(values));
        }
    }
}
