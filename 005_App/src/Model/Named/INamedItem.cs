using System;
using ShellHandlers2;

namespace Model.Named
{
    /// <summary>
    /// The SpecialName attribute marks these two methods; DisplayName is an ordinary read-only
    /// property.
    /// </summary>
    public interface INamedItem
    {
        [System.Runtime.CompilerServices.SpecialName]
        CategoryKind GetOwner();

        [System.Runtime.CompilerServices.SpecialName]
        Guid GetIdentifier();

        string DisplayName { get; }
    }
}
