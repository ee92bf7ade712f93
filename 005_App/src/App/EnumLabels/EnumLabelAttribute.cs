/*
 * Attaches a text description to enum members and reads it back. GetEnumDescription maps a value
 * to its member name, looks up that field and returns the description of the first label attached
 * to it.
 */
using System;
using System.Linq;

namespace App.EnumLabels
{
    [AttributeUsage(AttributeTargets.Field)]
    class EnumLabelAttribute : Attribute
    {
        private readonly string description;
        public EnumLabelAttribute(string description)
        {
            this.description = description;
        }
        public static string GetEnumDescription(Enum value)
        {
            var enumType = value.GetType();
            var name = Enum.GetName(enumType, value);
            // Values with no named member, such as an integer cast that matches no member, yield
            // null before any field lookup.
            if (name == null) return null;
            var field = enumType.GetField(name);
            var labels = field.GetCustomAttributes(false).OfType<EnumLabelAttribute>();
            // Members without the attribute also yield null.
            return labels.FirstOrDefault<EnumLabelAttribute>()?.GetDescription();
        }
        public string GetDescription()
        {
            return description;
        }
    }
}
