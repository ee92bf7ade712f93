namespace EvP5w7PkZPjOhwBHDvm
{
	/// <summary>Base of the records the web service keeps.</summary>
	public class EntityBase
	{
	}
}
