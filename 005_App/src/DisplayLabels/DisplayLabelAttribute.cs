/*
 * Lets a class declare a display name and looks it up. GetDisplayNameOrTypeName falls back to the
 * type's own name.
 */
using System;
using System.Linq;

namespace DisplayLabels
{
    /// <summary>
    /// Decorates a class with a display name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DisplayLabelAttribute : Attribute
    {
        public string DisplayName { get; private set; }
        public DisplayLabelAttribute(string displayName)
        {
            DisplayName = displayName;
        }
        public static string FindDisplayName(Type type)
        {
            // Passing true means a subclass picks up a base class's display name unless it
            // declares its own.
            var attr = type.GetCustomAttributes(typeof(DisplayLabelAttribute), true).OfType<DisplayLabelAttribute>().FirstOrDefault();
            if (attr == null) return null;
            return attr.DisplayName;
        }
        public static string GetDisplayNameOrTypeName(Type type)
        {
            string maybe = FindDisplayName(type);
            // The constructor accepts any string, so a null or empty display name counts as
            // missing here and the type name is returned instead.
            if (!string.IsNullOrEmpty(maybe)) return maybe;
            return type.Name;
        }
    }
}
