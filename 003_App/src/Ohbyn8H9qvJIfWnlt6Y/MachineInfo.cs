namespace Ohbyn8H9qvJIfWnlt6Y
{
	/// <summary>A machine the account is used on.</summary>
	public class MachineInfo
	{
	}
}
