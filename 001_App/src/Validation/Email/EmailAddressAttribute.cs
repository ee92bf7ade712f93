/*
 * Data-annotation check that a property holds an e-mail address, using a compiled,
 * case-insensitive regex built once from the string table. Null passes and non-string values fail.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Validation.Email
{
	using System.Text.RegularExpressions;

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class EmailAddressAttribute : DataTypeAttribute
	{
		private static readonly Regex EmailRegex;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmailAddressAttribute()
			: base(DataType.EmailAddress)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string FormatErrorMessage(string name)
		{
			// The default message is filled in on the first format call, and only when neither a
			// message nor a resource name was configured.
			if (base.ErrorMessage == null && base.ErrorMessageResourceName == null)
			{
				base.ErrorMessage = ResourceStrings.StringTable.GetString(36842);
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
			string text = value as string;
			if (text != null)
			{
				// A string passes when the regex finds a non-empty match anywhere in it, and a
				// zero-length match counts as failure.
				return EmailRegex.Match(text).Length > 0;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static EmailAddressAttribute()
		{
			EmailRegex = new Regex(ResourceStrings.StringTable.GetString(36934), RegexOptions.IgnoreCase | RegexOptions.Compiled);
		}
	}
}
