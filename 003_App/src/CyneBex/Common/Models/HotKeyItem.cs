namespace CyneBex.Common.Models
{
	public class HotKeyItem
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public bool IsUsable { get; set; }

		public bool IsSelectCtrl { get; set; }

		public bool IsSelectAlt { get; set; }

		public bool IsSelectShift { get; set; }

		public int KeyCode { get; set; }

		public object Tag { get; set; }
	}
}
