/*
 * Data-annotation check that a value's text matches a regex read from the string table. Null
 * passes, and values that are not strings are matched through ToString.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Validation.Regex
{
	using System.Text.RegularExpressions;

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public partial class RegexValidationAttribute : DataTypeAttribute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RegexValidationAttribute()
			: base(DataType.Text)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string FormatErrorMessage(string name)
		{
			if (base.ErrorMessage == null && base.ErrorMessageResourceName == null)
			{
				base.ErrorMessage = ResourceStrings.StringTable.GetString(36738);
			}
			return base.FormatErrorMessage(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid(object value)
		{
			if (value == null)
			{
				return true;
			}
			// The pattern is fetched and a new Regex is built on every call with no RegexOptions.
			// IsMatch succeeds on a match anywhere in the text unless the pattern anchors itself.
			Regex regex = new Regex(ResourceStrings.StringTable.GetString(36822));
			if (value is string)
			{
				return regex.IsMatch((string)value);
			}
			return regex.IsMatch(value.ToString());
		}
	}
}
