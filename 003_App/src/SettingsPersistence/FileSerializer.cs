using System.IO;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace SettingsPersistence
{
	/// <summary>
	/// Writes an object to a file and reads it back: as JSON when json is set, else as XML.
	/// Reading a file that does not exist gives the type's default.
	/// </summary>
	public static class FileSerializer
	{
		public static T Load<T>(string path, bool json)
		{
			if (!File.Exists(path))
			{
				return default(T);
			}
			if (json)
			{
				return JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8));
			}
			using (FileStream stream = File.OpenRead(path))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		public static void Save(object value, string path, bool json)
		{
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder))
			{
				Directory.CreateDirectory(folder);
			}
			if (json)
			{
				File.WriteAllText(path, JsonConvert.SerializeObject(value, Formatting.Indented), Encoding.UTF8);
				return;
			}
			using (FileStream stream = File.Create(path))
			{
				new XmlSerializer(value.GetType()).Serialize(stream, value);
			}
		}
	}
}
