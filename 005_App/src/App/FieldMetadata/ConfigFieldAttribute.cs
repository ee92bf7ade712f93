/*
 * Carries a required flag and a label for a field. Both are set once in the constructor through
 * private setters and are exposed only through getters, so they cannot change after construction.
 */
using System;

namespace App.FieldMetadata
{
    /// <summary>
    /// Decorates a field with a required flag and a label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConfigFieldAttribute : Attribute
    {
        private bool required;
        private string label;
        /// <summary>
        /// Arguments are stored as given, without checks, so a null label is accepted and GetLabel
        /// returns null.
        /// </summary>
        public ConfigFieldAttribute(
            bool required,
            string label)
        {
            SetRequired(required);
            SetLabel(label);
        }
        public bool GetRequired()
        {
            return this.required;
        }
        private void SetRequired(bool value)
        {
            required = value;
        }
        public string GetLabel()
        {
            return label;
        }
        private void SetLabel(string value)
        {
            label = value;
        }
    }
}
