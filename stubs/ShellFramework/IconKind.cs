// Part of the stand-in for the vendor's namespace-extension framework (see AutomationHost.cs):
// which picture a folder shows for itself.
namespace zr3ZjXTUhMG6UaR0MoJ
{
    public enum IconKind
    {
        None = 0,
        Icon = 1,
    }
}
