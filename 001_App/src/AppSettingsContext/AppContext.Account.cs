namespace AppSettingsContext
{
    public partial class AppContext
    {
        public static AppContext GetDefault() => GetInstance();

        public AccountState GetAccount() => new AccountState();

        /// <summary>
        /// The account as the style list sees it: VIP (the combined styles) with a licence that has
        /// not expired.
        /// </summary>
        public class AccountState
        {
            public bool IsVip() => SessionHub.SessionState.ConfigReader.IsRegister();
        }
    }
}
