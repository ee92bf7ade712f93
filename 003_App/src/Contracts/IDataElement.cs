namespace Contracts
{
	public interface IDataElement
	{
	}
}
