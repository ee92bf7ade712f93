using System.ComponentModel;
using App.FieldLabels;

namespace ShellFolderKinds
{
    /// <summary>
    /// Each member carries a display Description and a FieldLabel key; None has no key.
    /// </summary>
    public enum ShellFolderKind : int
    {
        [Description("Not a special class")]
        None = 0,

        /// <summary>
        /// Labels are shell registry keys, so they must stay verbatim, including the asterisk.
        /// </summary>
        [Description("All files")]
        [FieldLabel("*")]
        AllFiles = 1,

        [Description("All files and file folders")]
        [FieldLabel("AllFileSystemObjects")]
        AllFileSystemObjects = 2,

        [FieldLabel("Folder")]
        [Description("All folders")]
        AllFolders = 3,

        [FieldLabel("Directory")]
        [Description("File folders")]
        Directory = 4,

        /// <summary>
        /// The backslash is escaped in C#; the key is Directory\Background.
        /// </summary>
        [FieldLabel("Directory\\Background")]
        [Description("File folder background")]
        FolderBackground = 5,

        /// <summary>
        /// Attribute order differs between members but has no effect.
        /// </summary>
        [Description("All drives in MyComputer")]
        [FieldLabel("Drive")]
        Drive = 6,

        [Description("Entire network (under My Network Places)")]
        [FieldLabel("Network")]
        EntireNetwork = 7,

        [FieldLabel("NetShare")]
        [Description("All network shares")]
        NetworkShares = 8,

        [FieldLabel("NetServer")]
        [Description("All network servers")]
        NetworkServers = 9,

        [FieldLabel("Printers")]
        [Description("All printers")]
        AllPrinters = 10,

        [FieldLabel("AudioCD")]
        [Description("Audio CD in CD drive")]
        AudioCd = 11,

        /// <summary>
        /// Values are consecutive from 0 to 12; adding one should keep both attributes.
        /// </summary>
        [Description("DVD drive")]
        [FieldLabel("DVD")]
        DvdDrive = 12,
    }
}
