namespace UserRequestContracts
{
    /// <summary>
    /// A request that names the user it acts for.
    /// </summary>
    public interface IUserRequest
    {
        void OnInit(CurrentUserInfo info);

        void BkyIgNxTLt(string userId);
    }
}
