namespace RegistryScopes
{
    public enum RegistryScope
    {
        LocalMachine,
        CurrentUser,
    }
}
