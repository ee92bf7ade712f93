namespace Session
{
	/// <summary>
	/// The signed-in session that web calls carry: the token the service gave and the user. The
	/// sign-in code sets Singleton; until then web calls fail.
	/// </summary>
	public class UserSession
	{
		public static UserSession Singleton { get; set; }

		public string Token { get; set; }

		public SessionUser CurrentUser { get; set; }
	}

	public class SessionUser
	{
		public string UserId { get; set; }
	}
}
