using CyneBex.Common;

namespace Overlays.Core
{
    /// <summary>
    /// Base of the icon overlay handlers: each one shows the overlay of one saved overlay type.
    /// </summary>
    public abstract class OverlayHandlerBase
    {
        public abstract ActionKind ReadIconState();
    }
}
