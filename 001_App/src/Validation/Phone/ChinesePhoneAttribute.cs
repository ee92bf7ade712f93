/*
 * Phone-number validator built on RegexPatternAttribute, with a fixed error message and a
 * compiled, case-insensitive, explicit-capture regex taken from the string table.
 */
using System.Runtime.CompilerServices;
using Validation.Pattern;

namespace Validation.Phone
{
	using System.Text.RegularExpressions;

	public sealed partial class ChinesePhoneAttribute : RegexPatternAttribute
	{
		private static readonly Regex PhoneRegex;

		private const string Message = "手机号格式错误！";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ChinesePhoneAttribute()
			: base(PhoneRegex, Message, System.ComponentModel.DataAnnotations.DataType.PhoneNumber)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ChinesePhoneAttribute()
		{
			// The static constructor runs before the first instance constructor, so PhoneRegex is
			// already set when it is passed to the base.
			PhoneRegex = new Regex(ResourceStrings.StringTable.GetString(37386), RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled);
		}
	}
}
