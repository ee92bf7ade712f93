/*
 * Abstract base for validators that accept a string when a given regex finds a non-empty match in
 * it. Null passes and non-strings fail. Subclasses pass the regex, error message and data type to
 * the constructor, and because IsValid is sealed, only those can vary.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace Validation.Pattern
{
	using System.Text.RegularExpressions;

	public abstract class RegexPatternAttribute : DataTypeAttribute
	{
		private readonly Regex pattern;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RegexPatternAttribute(Regex regex, string errorMessage, DataType dataType)
			: base(dataType)
		{
			pattern = regex;
			base.ErrorMessage = errorMessage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override bool IsValid(object value)
		{
			if (value == null)
			{
				return true;
			}
			string text = value as string;
			if (text != null)
			{
				return pattern.Match(text).Length > 0;
			}
			return false;
		}
	}
}
