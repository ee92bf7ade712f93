namespace CyneBex.Common.Models
{
	public class FontSizeItem
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string Values { get; set; }

		public string Title { get; set; }

		public string GetValues() => Values;
	}
}
