namespace A1HvAP9jr9DE4kCwGUx;

public partial class AppConfig
{
	public bool xXUNZX5fKAq() => CheckUpdate;
}
