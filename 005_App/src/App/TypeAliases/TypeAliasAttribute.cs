/*
 * Gives a class a friendly name and resolves type names. GetTypeName uses the declared alias when
 * there is one and otherwise falls back to the plain type name.
 */
using System;

namespace App.TypeAliases
{
    /// <summary>
    /// Decorates a class with a user friendly name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TypeAliasAttribute : Attribute
    {
        private string name;
        public TypeAliasAttribute(string name)
        {
            // Null, empty and whitespace-only names are rejected here, so any alias that
            // FindTypeName returns is non-blank.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(ResourceStrings.StringLookup.WIT2yC6TF0m(35796));
            }

            SetName(name);
        }
        public string GetName()
        {
            return name;
        }
        private void SetName(string value)
        {
            name = value;
        }
        public static string FindTypeName(Type type)
        {
            var attributes = type.GetCustomAttributes(typeof(TypeAliasAttribute), false);
            // The loop returns on its first pass, so it yields the first attribute found, or null
            // when there is none. Aliases on base classes are ignored because inherit is false.
            for (int j = 0; j < attributes.Length; j++)
            {
                return (attributes[j] as TypeAliasAttribute).GetName();
            }
            return null;
        }
        public static string GetTypeName(Type type)
        {
            string alias = FindTypeName(type);
            // For an unaliased class OrderForm in any namespace, the result is "OrderForm",
            // without the namespace.
            return alias ?? type.Name;
        }
    }
}
