using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public static partial class JsonHelper
{
	/// <summary>
	/// The combined styles offered to VIP accounts, kept as JSON (a list of name and colour style)
	/// in CombinedStyles.json of the data folder; none when the file is missing.
	/// </summary>
	public static List<CombinedStyle> GetCombinedStyles()
	{
		string path = Path.Combine(AppPaths.DataDirectory, "CombinedStyles.json");
		return File.Exists(path) ? JsonConvert.DeserializeObject<List<CombinedStyle>>(File.ReadAllText(path)) ?? new List<CombinedStyle>() : new List<CombinedStyle>();
	}
}

/// <summary>
/// One combined style: its name and its colour style ("#RRGGBB").
/// </summary>
public class CombinedStyle
{
	[JsonProperty("Name")]
	public string Name { get; set; }

	[JsonProperty("ColorStyle")]
	public string ColorStyle { get; set; }

	public string GetName() => Name;

	public string GetColorStyle() => ColorStyle;
}
