namespace DebugSettingModels
{
	public class DebugSettings
	{
	}
}
