/*
 * Data-annotation check that a string's length lies between a minimum and a maximum, where -1
 * turns a bound off. The bounds come from the constructor or the setters, and IsValid reads them
 * through the getters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Validation.Length
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public partial class StringLengthRangeAttribute : DataTypeAttribute
	{
		private int minimumLength;

		private int maximumLength;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringLengthRangeAttribute(int minimumLength, int maximumLength)
			: base(DataType.Text)
		{
			SetMinimumLength(minimumLength);
			SetMaximumLength(maximumLength);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetMinimumLength()
		{
			return minimumLength;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMinimumLength(int value)
		{
			minimumLength = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetMaximumLength()
		{
			return maximumLength;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMaximumLength(int value)
		{
			maximumLength = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string FormatErrorMessage(string name)
		{
			if (base.ErrorMessage == null && base.ErrorMessageResourceName == null)
			{
				// Sets the default message from the string table on first use, unless a message or
				// a resource name was configured.
				base.ErrorMessage = ResourceStrings.StringTable.GetString(36738);
			}
			return base.FormatErrorMessage(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid(object value)
		{
			if (value == null)
			{
				// Null passes, so an absent value is not rejected here.
				return true;
			}
			string text = value as string;
			// num acts as a flag, and each enabled bound ANDs in 1 or 0. With bounds 2 and -1, "a"
			// gives 1 & 0 = 0 and fails, while "abc" keeps 1 and passes.
			int num = 1;
			if (GetMinimumLength() != -1)
			{
				num &= ((text.Length >= GetMinimumLength()) ? 1 : 0);
			}
			if (GetMaximumLength() != -1)
			{
				num &= ((text.Length <= GetMaximumLength()) ? 1 : 0);
			}
			return num == 1;
		}
	}
}
