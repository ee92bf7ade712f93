using System;

namespace Interop2
{
    public partial struct NativeRecord
    {
        /// <summary>
        /// DBIM_*: which parts of the band information are asked for.
        /// </summary>
        [Flags]
        public enum NativeHeader : uint
        {
            MinSize = 0x1,
            MaxSize = 0x2,
            Integral = 0x4,
            ActualSize = 0x8,
            Title = 0x10,
            ModeFlags = 0x20,
            BackColor = 0x40,
        }

        /// <summary>
        /// DBIF_VIEWMODE_*: how the band is shown in its bar.
        /// </summary>
        [Flags]
        public enum QueryFlags : uint
        {
            Normal = 0x0,
            Vertical = 0x1,
            Floating = 0x2,
            Transparent = 0x4,
        }

        /// <summary>
        /// DBIMF_*: how the band is laid out.
        /// </summary>
        [Flags]
        public enum RecordKind : uint
        {
            Normal = 0x0,
            VariableHeight = 0x8,
        }
    }
}
