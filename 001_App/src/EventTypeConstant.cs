public static class EventTypeConstant
{
    public const string PM_LOGOUT = EventNames.LoginStatusChange;
}
