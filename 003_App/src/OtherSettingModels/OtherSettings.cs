namespace OtherSettingModels
{
	public class OtherSettings
	{
	}
}
