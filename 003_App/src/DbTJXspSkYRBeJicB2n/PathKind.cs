namespace DbTJXspSkYRBeJicB2n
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
