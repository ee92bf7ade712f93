namespace m
{
    /// <summary>
    /// Account service methods that the code names by key.
    /// </summary>
    public static class WebApiList
    {
        public const string SetPasswordRequestKey = "Account/SetPassword";
    }
}
