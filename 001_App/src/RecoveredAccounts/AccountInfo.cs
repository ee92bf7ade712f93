namespace RecoveredAccounts
{
    /// <summary>
    /// The account found for a user name, as the recovery lookup returns it.
    /// </summary>
    public class AccountInfo : CurrentUserInfo
    {
        public string GetUserId() => UserId;

        public string GetEmail() => Email;

        public string GetTelPhone() => TelPhone;
    }
}
