using App.EnumLabels;

namespace EnumDescriptions
{
    /// <summary>
    /// The label of an enum member under the name the special folders give it.
    /// </summary>
    internal class EnumDescriptionAttribute : EnumLabelAttribute
    {
        public EnumDescriptionAttribute(string description) : base(description)
        {
        }
    }
}
