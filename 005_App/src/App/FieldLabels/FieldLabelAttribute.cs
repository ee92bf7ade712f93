/*
 * Holds a label string for a field. The constructor stores it through a private setter, and
 * GetLabel returns it unchanged.
 */
using System;

namespace App.FieldLabels
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FieldLabelAttribute : Attribute
    {
        private string label;
        public FieldLabelAttribute(string label)
        {
            SetLabel(label);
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
