namespace CyneBex.Common.Models
{
	public class LanguageItem
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string DisplayText { get; set; }

		public void SetLanguage(string language)
		{
			DisplayText = language;
		}
	}
}
