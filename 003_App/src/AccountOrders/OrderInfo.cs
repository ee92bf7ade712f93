namespace AccountOrders
{
	/// <summary>An order of the account.</summary>
	public class OrderInfo
	{
	}
}
