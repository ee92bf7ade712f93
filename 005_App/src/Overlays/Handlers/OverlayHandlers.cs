using System.Runtime.InteropServices;
using OverlayIconLibrary;
using Overlays.Core;

namespace Overlays.Handlers
{
    // One overlay handler per overlay number (1 to 15): its number and its CLSID.
    [ComVisible(true)]
    [Guid("81867176-2021-1111-0201-3db410ea1999")]
    public class OverlayHandler1 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)1;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0202-3db410ea1999")]
    public class OverlayHandler2 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)2;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0203-3db410ea1999")]
    public class OverlayHandler3 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)3;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0204-3db410ea1999")]
    public class OverlayHandler4 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)4;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0205-3db410ea1999")]
    public class OverlayHandler5 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)5;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0206-3db410ea1999")]
    public class OverlayHandler6 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)6;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0207-3db410ea1999")]
    public class OverlayHandler7 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)7;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0208-3db410ea1999")]
    public class OverlayHandler8 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)8;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0209-3db410ea1999")]
    public class OverlayHandler9 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)9;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0210-3db410ea1999")]
    public class OverlayHandler10 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)10;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0211-3db410ea1999")]
    public class OverlayHandler11 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)11;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0212-3db410ea1999")]
    public class OverlayHandler12 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)12;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0213-3db410ea1999")]
    public class OverlayHandler13 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)13;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0214-3db410ea1999")]
    public class OverlayHandler14 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)14;
    }

    [ComVisible(true)]
    [Guid("81867176-2021-1111-0215-3db410ea1999")]
    public class OverlayHandler15 : OverlayHandlerBase
    {
        public override IconId ReadIconState() => (IconId)15;
    }
}
