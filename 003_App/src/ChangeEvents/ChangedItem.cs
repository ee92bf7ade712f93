namespace ChangeEvents
{
	/// <summary>An item that changed, as ItemsEventArgs hands it on.</summary>
	public class ChangedItem
	{
	}
}
