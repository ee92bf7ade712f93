namespace AccountRequestModels
{
	/// <summary>Base of the account request models.</summary>
	public class ModelBase
	{
	}
}
