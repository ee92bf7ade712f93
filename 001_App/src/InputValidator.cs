using Validation.Email;
using Validation.Phone;

/// <summary>
/// Tells an e-mail address or a phone number by the patterns of the validation attributes.
/// </summary>
public static class InputValidator
{
    public static bool IsEmail(string text) => new EmailAddressAttribute().IsValid(text);

    public static bool IsPhoneNumber(string text) => new ChinesePhoneAttribute().IsValid(text);

    public static bool IsPhone(string text) => IsPhoneNumber(text);
}
