namespace CyneBex.Common.Models
{
	public class FileIconItem
	{
		public string Id { get; set; }

		public string Name { get; set; }
	}
}
