namespace wyYh2RrmVRDboHjoNqV
{
	/// <summary>Base of the account request models.</summary>
	public class ModelBase
	{
	}
}
