namespace AppPreferences;

public partial class AppConfig
{
	public bool xXUNZX5fKAq() => CheckUpdate;
}
