namespace AccountMachines
{
	/// <summary>A machine the account is used on.</summary>
	public class MachineInfo
	{
	}
}
