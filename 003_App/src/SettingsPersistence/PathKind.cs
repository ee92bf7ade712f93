namespace SettingsPersistence
{
	public enum PathKind
	{
		None,
		File,
		Directory,
		Drive
	}

	public enum PathTypeCode
	{
		File,
		Directory,
		Drive
	}
}
