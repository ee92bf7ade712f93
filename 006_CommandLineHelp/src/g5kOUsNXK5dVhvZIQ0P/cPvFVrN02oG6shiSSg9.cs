namespace g5kOUsNXK5dVhvZIQ0P
{
    public enum cPvFVrN02oG6shiSSg9
    {
        LocalMachine,
        CurrentUser,
    }
}
