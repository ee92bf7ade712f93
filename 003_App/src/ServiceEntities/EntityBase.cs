namespace ServiceEntities
{
	/// <summary>Base of the records the web service keeps.</summary>
	public class EntityBase
	{
	}
}
