using System.Collections.Generic;
using Interop.DisplayProviders;
using VitsOzSites;

namespace ItemHierarchyData
{
    /// <summary>
    /// Extends IDisplayProvider, so every hierarchy node is itself displayable.
    /// </summary>
    public interface IItemHierarchy : IDisplayProvider
    {
        IEnumerable<IDisplayProvider> GetChildren(ItemFilter filter);

        SiteBase GetRoot();
    }
}
