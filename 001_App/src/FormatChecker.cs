/// <summary>
/// Checks that a contact is an e-mail address or a phone number.
/// </summary>
public static class FormatChecker
{
    public static bool IsEmailOrPhone(string text) => InputValidator.IsEmail(text) || InputValidator.IsPhoneNumber(text);
}
