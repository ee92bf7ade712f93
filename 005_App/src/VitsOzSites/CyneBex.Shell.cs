/*
 * Declares the base for types that create an IWindowSite for an IItemFolder.
 */
using DkEZ9XmKVwrIhMIO7Zo;
using Qa1IFJmzgklxriTQUFS;

namespace VitsOzSites
{
    public abstract class SiteBase
    {
        internal abstract IWindowSite CreateSite(IItemFolder folder);
    }
}
