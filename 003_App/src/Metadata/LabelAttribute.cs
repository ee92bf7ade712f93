using System;

namespace Metadata
{
    /// <summary>
    /// 枚举描述
    /// </summary>
    public class LabelAttribute : Attribute
    {
        private string text;
        private string enstr;

        /// <summary>
        /// The primary value is the text passed first to the constructor.
        /// </summary>
        public string GetPrimaryValue()
        {
            return text;
        }

        public void SetPrimaryValue(string value)
        {
            text = value;
        }

        /// <summary>
        /// The secondary value stays null when the one-argument constructor is used.
        /// </summary>
        public string GetSecondaryValue()
        {
            return enstr;
        }

        public void SetSecondaryValue(string value)
        {
            enstr = value;
        }

        public LabelAttribute(string text) : this(text, null)
        {

        }

        public LabelAttribute(string text, string enstr)
        {
            this.text = text;
            this.enstr = enstr;
        }
    }
}
