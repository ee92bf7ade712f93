namespace AppPreferences;

public partial class AppConfig
{
	public bool IsCheckUpdateEnabled() => CheckUpdate;
}
