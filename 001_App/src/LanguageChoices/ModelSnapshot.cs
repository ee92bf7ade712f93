using CyneBex.Common.Models;

namespace LanguageChoices
{
    /// <summary>
    /// A language choice of the settings: its title, its code (Values) and the resource dictionary
    /// file that holds its texts.
    /// </summary>
    public class ModelSnapshot : FontSizeItem
    {
        public string LanguHeader { get; set; }

        public string ResourceName { get; set; }

        public string Code => Values;

        public string GetResourceName() => ResourceName;

        /// <summary>
        /// The language-change message sent when this language's texts are loaded.
        /// </summary>
        public string GetTitle() => Title;
    }
}
