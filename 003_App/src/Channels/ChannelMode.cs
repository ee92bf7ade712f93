namespace Channels
{
	public enum ChannelMode
	{
		None,
		Default
	}
}
