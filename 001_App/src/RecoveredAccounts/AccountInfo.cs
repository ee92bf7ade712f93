namespace RecoveredAccounts
{
    /// <summary>
    /// The account found for a user name, as the recovery lookup returns it.
    /// </summary>
    public class AccountInfo : CurrentUserInfo
    {
        public string iouL7kJXCB() => UserId;

        public string mHbLdCYxvX() => Email;

        public string QhLL4Qe1hi() => TelPhone;
    }
}
