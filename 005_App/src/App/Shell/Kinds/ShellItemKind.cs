using System;
using Microsoft.Win32;
using System.Windows.Forms;
namespace App.Shell.Kinds
{
	/// <summary>
	/// Each label is the string used for that kind during menu registration. Values 2 and 3 are
	/// unused, so casting either gives an unnamed value.
	/// </summary>
	public enum ShellItemKind{

				None = 0,

				/// <summary>
				/// Kept so that stored values of 1 still map to a name. Using it raises an obsolete
				/// warning at compile time.
				/// </summary>
				[Obsolete("FileExtension is deprecated. Use 'ClassOfExtension' instead.")]
				FileExtension = 1, 

				ClassName = 2, 

				SupportedFileExtension = ClassName, 

				SpecificFiles = FileExtension, 

				LibAndClassName = 3, 

				[App.EnumLabels.EnumLabelAttribute("*")]
				AnyItem = 4, 

				[App.EnumLabels.EnumLabelAttribute("AllFileSystemObjects")]
				AllFileSystemObjects = 5, 

				[App.EnumLabels.EnumLabelAttribute("Directory")]
				Directory = 6, 

				/// <summary>
				/// The label contains a backslash, so it names a nested key path rather than a
				/// single key.
				/// </summary>
				[App.EnumLabels.EnumLabelAttribute("Directory\\Background")]
				DirectoryBackground = 7, 

				[App.EnumLabels.EnumLabelAttribute("DesktopBackground")]
				DesktopBackground = 8, 

				[App.EnumLabels.EnumLabelAttribute("Drive")]
				Drive = 9, 

				[App.EnumLabels.EnumLabelAttribute("Folder")]
				Folder = 10, 

				[App.EnumLabels.EnumLabelAttribute("Unknown")]
				Unknown = 11, 
		}
}
