/*
 * Data-annotation check that a value, read as a number, is at least a given minimum. The error
 * message names both the property and the minimum.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Validation.Range
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public partial class MinimumValueAttribute : DataTypeAttribute
	{
		private readonly double minimum;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinimumValueAttribute(double minimum)
			: base(DataType.Text)
		{
			this.minimum = minimum;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetMinimum()
		{
			return minimum;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string FormatErrorMessage(string name)
		{
			if (base.ErrorMessage == null && base.ErrorMessageResourceName == null)
			{
				base.ErrorMessage = ResourceStrings.StringTable.GetString(37262);
			}
			// Formats directly, with the property name as {0} and the minimum as {1}, instead of
			// calling the base formatter.
			return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, minimum);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid(object value)
		{
			if (value == null)
			{
				return true;
			}
			// Any value is turned into text and parsed as a double under the current culture, and
			// text that does not parse fails. With minimum 5, "4.5" fails and "5" passes.
			if (!double.TryParse(Convert.ToString(value), out var result))
			{
				return false;
			}
			return result >= minimum;
		}
	}
}
