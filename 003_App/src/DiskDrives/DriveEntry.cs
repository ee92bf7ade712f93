/*
 * Holds one disk drive's stored values and turns them into display strings for a bound view: a
 * label-and-letter caption, a capacity line, a used-space percentage and a colour name. Every
 * setter only stores its field and raises no change notice, so after changing values a caller must
 * call RaiseAllPropertiesChanged to refresh bindings. FullName, FullSize, SizeInfo and SizeColor
 * store nothing and are worked out afresh on each read, and SizeColor in turn reads SizeInfo.
 */
using System;
using System.IO;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace DiskDrives
{
    /// <summary>
    /// Change notification comes from the NotifyingModel base through RaisePropertyChanged, which
    /// this class calls only in RaiseAllPropertiesChanged.
    /// </summary>
    public class DriveEntry : PropertyNotification.NotifyingModel
    {
        /// <summary>
        /// 磁盘名称
        /// </summary>
        private string name;

        /// <summary>
        /// 磁盘类型
        /// </summary>
        private DriveType driveType;

        /// <summary>
        /// 磁盘大小
        /// </summary>
        private Int64 size;

        /// <summary>
        /// 磁盘可用空间
        /// </summary>
        private Int64 freeSpace;

        /// <summary>
        /// 卷标
        /// </summary>
        private string volumeLabel;

        /// <summary>
        /// 文件系统
        /// </summary>
        private string fileSystem;

        /// <summary>
        /// 选择状态
        /// </summary>
        private Boolean selected;

        /// <summary>
        /// 磁盘名称
        /// </summary>
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return name; } [MethodImpl(MethodImplOptions.NoInlining)] set { name = value; } }

        /// <summary>
        /// 获取磁盘类型
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DriveType GetDriveType()
        {
            return driveType;
        }

        /// <summary>
        /// 设置磁盘类型
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDriveType(DriveType value)
        {
            // Plain store with no notification, like every other setter here.
            driveType = value;
        }

        /// <summary>
        /// 磁盘大小
        /// </summary>
        public Int64 Size { [MethodImpl(MethodImplOptions.NoInlining)] get { return size; } [MethodImpl(MethodImplOptions.NoInlining)] set { size = value; } }

        /// <summary>
        /// 获取磁盘可用空间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int64 GetFreeSpace()
        {
            return freeSpace;
        }

        /// <summary>
        /// 设置磁盘可用空间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFreeSpace(Int64 value)
        {
            freeSpace = value;
        }

        /// <summary>
        /// 获取卷标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetVolumeLabel()
        {
            return volumeLabel;
        }

        /// <summary>
        /// 设置卷标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVolumeLabel(string value)
        {
            volumeLabel = value;
        }

        /// <summary>
        /// 获取文件系统
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFileSystem()
        {
            return fileSystem;
        }

        /// <summary>
        /// 设置文件系统
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFileSystem(string value)
        {
            fileSystem = value;
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public String FullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string label = this.GetVolumeLabel();
                // The drive type supplies fallback text only when the volume label is null or
                // empty; a non-empty label is used as is.
                if (string.IsNullOrEmpty(label))
                {
                    switch (this.GetDriveType())
                    {
                        // These types, and any type with no case here such as Network, leave the
                        // label empty, so the caption begins with the colon.
                        case System.IO.DriveType.Unknown:
                        case System.IO.DriveType.NoRootDirectory:
                        case System.IO.DriveType.Removable:
                        case System.IO.DriveType.Ram:
                            break;
                        // Example: a Fixed drive with no label and Name "C:\" gives "已启用：（C:）".
                        case System.IO.DriveType.Fixed:
                            label = "已启用";
                            break;
                        case System.IO.DriveType.CDRom:
                            label = "已加载";
                            break;
                    }
                }

                // Removing backslashes turns a root path like "D:\" into "D:"; if Name is null,
                // Replace throws a NullReferenceException.
                string PD9EKBenNHtn6Wu4bpg = string.Format("{0}：（{1}）", label, Name.Replace("\\", ""));
                return PD9EKBenNHtn6Wu4bpg;
            }
        }

        /// <summary>
        /// 容量信息
        /// </summary>
        public String FullSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The first number comes from GetFreeSpace and the second from Size, both cast to
                // decimal and passed to FormatBytesAuto with 1, and " GB" is added after each.
                string PD9EKBenNHtn6Wu4bpg = string.Format("已分配：{0} GB，总计：{1} GB", ByteFormatting.SizeFormatter.FormatBytesAuto((decimal)GetFreeSpace(), 1), ByteFormatting.SizeFormatter.FormatBytesAuto((decimal)Size, 1));
                return PD9EKBenNHtn6Wu4bpg;
            }
        }

        /// <summary>
        /// 已用空间百分比
        /// </summary>
        public Int32 SizeInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A size of zero or less returns 0 at once, so the division below never has a zero
                // divisor.
                if (Size <= 0)
                {
                    return 0;
                }

                double asKOI6LEXflT3JNdBED = ((double)GetFreeSpace() / Size) * 100;
                // The free percentage is cut down to a whole number before subtracting, so the
                // used figure rounds up: 1 GB free of 6 GB is 16.67, which gives 16 and then 84.
                int PD9EKBenNHtn6Wu4bpg = 100 - ((int)asKOI6LEXflT3JNdBED);
                return PD9EKBenNHtn6Wu4bpg;
            }
        }

        /// <summary>
        /// 容量颜色
        /// </summary>
        public String SizeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string PD9EKBenNHtn6Wu4bpg = "Tomato";
                // Only a used percentage above 90 switches to "Red"; exactly 90 stays "Tomato".
                if (SizeInfo > 90)
                {
                    PD9EKBenNHtn6Wu4bpg = "Red";
                }

                return PD9EKBenNHtn6Wu4bpg;
            }
        }

        /// <summary>
        /// 选择状态
        /// </summary>
        public Boolean Selected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return selected;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Selected raises no notification, and RaiseAllPropertiesChanged does not include
                // it.
                selected = value;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseAllPropertiesChanged()
        {
            // Refreshes Name and the derived FullName, FullSize and SizeColor; SizeInfo is not
            // raised here.
            this.RaisePropertyChanged(() => Name);
            this.RaisePropertyChanged(() => FullName);
            this.RaisePropertyChanged(() => FullSize);
            this.RaisePropertyChanged(() => SizeColor);
        }
    }
}
