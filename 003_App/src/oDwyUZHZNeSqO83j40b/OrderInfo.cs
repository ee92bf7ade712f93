namespace oDwyUZHZNeSqO83j40b
{
	/// <summary>An order of the account.</summary>
	public class OrderInfo
	{
	}
}
