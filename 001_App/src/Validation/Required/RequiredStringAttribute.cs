/*
 * Data-annotation check that a value is present, with a default error message taken from the
 * string table. Null fails, and so does any value whose ToString gives an empty string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Validation.Required
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public partial class RequiredStringAttribute : DataTypeAttribute
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RequiredStringAttribute()
			: base(DataType.Text)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string FormatErrorMessage(string name)
		{
			if (base.ErrorMessage == null && base.ErrorMessageResourceName == null)
			{
				base.ErrorMessage = ResourceStrings.StringTable.GetString(37432);
			}
			return base.FormatErrorMessage(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid(object value)
		{
			if (value == null)
			{
				return false;
			}
			// Only emptiness is tested, so a string of spaces such as " " passes.
			return !string.IsNullOrEmpty(value.ToString());
		}
	}
}
