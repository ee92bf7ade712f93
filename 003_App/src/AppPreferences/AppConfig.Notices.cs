using Newtonsoft.Json;

namespace AppPreferences;

public partial class AppConfig
{
	[JsonProperty(PropertyName = "AskedInstall")]
	private bool askedInstall;

	[JsonProperty(PropertyName = "ShowStartNotice")]
	private bool showStartNotice;

	/// <summary>
	/// The question whether to add the context menu was asked once.
	/// </summary>
	public bool HasAskedInstall() => askedInstall;

	public void SetAskedInstall(bool value) => askedInstall = value;

	public bool HasShowStartNotice() => showStartNotice;

	public void SetShowStartNotice(bool value) => showStartNotice = value;
}
