/// <summary>
/// Messenger token of a change of the sign-in state: true after a sign-in, false for a sign-out;
/// the licence record (ILicenseRequest) after a registration.
/// </summary>
public static class EventNames
{
    public const string LoginStatusChange = "LoginSuccess";
}
