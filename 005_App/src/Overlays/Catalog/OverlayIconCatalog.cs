using System;
using System.Linq;
using CyneBex.Common.Managers;
using Messages;

namespace Overlays.Catalog
{
    /// <summary>
    /// The overlays the program gave to paths, as the folder reports them for its items.
    /// </summary>
    internal static class OverlayIconCatalog
    {
        /// <summary>
        /// Fills the request with the overlay category of the path when it has one; a path
        /// without an overlay leaves the request as it is.
        /// </summary>
        internal static void ApplyOverlayByName(MessageEventArgs args, string path)
        {
            var record = OverlayStore.GetAllOverlays().FirstOrDefault(r => string.Equals(r.GetPath(), path, StringComparison.OrdinalIgnoreCase));
            if (record == null)
            {
                return;
            }
            args.SetText(record.GetPath());
            args.SetCode(record.GetCategory());
        }
    }
}
