using System.Collections.Generic;
using ValidationAttribute = System.ComponentModel.DataAnnotations.ValidationAttribute;
using ResourceStrings;
using Validation.Email;
using Validation.Length;
using Validation.Phone;
using Validation.Range;
using Validation.Regex;
using Validation.Required;
using Xunit;

namespace Tests.Account
{
	public class ValidationAttributeTests
	{
		// The e-mail, phone and text patterns are hidden strings: good input is text that holds the
		// pattern the table gives.
		public static IEnumerable<object[]> Cases()
		{
			yield return new object[] { new RequiredStringAttribute(), "user", true };
			yield return new object[] { new RequiredStringAttribute(), "", false };
			yield return new object[] { new EmailAddressAttribute(), "a" + StringTable.Get(36934), true };
			yield return new object[] { new EmailAddressAttribute(), "name.example.com", false };
			yield return new object[] { new ChinesePhoneAttribute(), StringTable.Get(37386), true };
			yield return new object[] { new ChinesePhoneAttribute(), "12-34", false };
			yield return new object[] { new StringLengthRangeAttribute(4, 12), "abcd", true };
			yield return new object[] { new StringLengthRangeAttribute(4, 12), "abc", false };
			yield return new object[] { new StringLengthRangeAttribute(4, 12), "abcdefghijklm", false };
			yield return new object[] { new MinimumValueAttribute(5), 5, true };
			yield return new object[] { new MinimumValueAttribute(5), 4, false };
			yield return new object[] { new MinimumValueAttribute(5), "five", false };
			yield return new object[] { new RegexValidationAttribute(), StringTable.Get(36822), true };
			yield return new object[] { new RegexValidationAttribute(), "abc", false };
		}

		[Theory]
		[MemberData(nameof(Cases))]
		public void AttributeAcceptsGoodInputAndRejectsAMistake(ValidationAttribute attribute, object value, bool valid)
		{
			Assert.Equal(valid, attribute.IsValid(value));
		}
	}
}
