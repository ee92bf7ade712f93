/*
 * Holds the bindable state shared by menu tree nodes: name, an icon given by path or color, level,
 * order index, selection and expansion, plus fixed layout sizes. Most setters raise change notices
 * through ViewModelBase's expression form; Id, ItemHeight and ImageWidth do not. Setting a
 * non-empty IconPath or IconColor switches IconType, so the last non-empty one assigned decides
 * which kind of icon is used.
 */
using CyneBex.Common.Models;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace TreeItems
{
    public class MenuNode : ViewModelBase
    {
		private bool isExpanded;

		private int index;

		protected ImageSource image;

		private string name;

		private string iconPath;

		private string iconColor;

		private int level;

		private bool isSelected;

		private IconType iconType;

		private bool isEnable;

		private int id;

		private int itemHeight;

		private int imageWidth;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuNode()
		{
			// Defaults shared with the data constructor: enabled, 30 high and 24 wide.
			isEnable = true;
			itemHeight = 30;
			imageWidth = 24;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuNode(IconSource a, int b)
		{
			isEnable = true;
			itemHeight = 30;
			imageWidth = 24;
			// CopyData is virtual, so a derived override runs here before the derived constructor
			// body.
			CopyData(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CopyData(IconSource a, int b)
		{
			Name = a.GetName();
			// The level comes from the caller, not from a.
			Leave = b;
			// Color is set before path, so when a carries both non-empty, IconType ends as Image;
			// null or empty values leave IconType as it was.
			IconColor = a.GetIconColor();
			IconPath = a.GetIconPath();
			Id = a.GetId();
			IsEnable = a.GetIsEnable();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetImage(ImageSource a)
		{
			// Stores the image without notifying, so call RaiseImageChanged afterwards to make
			// bindings re-read Image.
			image = a;
		}

		public int Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return id;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				id = value;
			}
		}

		public int ItemHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return itemHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				itemHeight = value;
			}
		}

		public int ImageWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return imageWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				imageWidth = value;
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				name = value;
				RaisePropertyChanged(() => Name);
			}
		}

		public string IconPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return iconPath;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				iconPath = value;
				RaisePropertyChanged(() => IconPath);
				// A null or empty path does not reset IconType.
				if (!string.IsNullOrEmpty(iconPath))
				{
					IconType = IconType.Image;
				}
			}
		}

		public IconType IconType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return iconType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Raises only on an actual change, so assigning the same kind again stays silent.
				if (iconType != value)
				{
					iconType = value;
					RaisePropertyChanged(() => IconType);
				}
			}
		}

		public string IconColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return iconColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				iconColor = value;
				RaisePropertyChanged(() => IconColor);
				if (!string.IsNullOrEmpty(iconColor))
				{
					IconType = IconType.Color;
				}
			}
		}

		public bool IsExpanded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isExpanded;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isExpanded = value;
				RaisePropertyChanged(() => IsExpanded);
			}
		}

		public bool IsEnable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isEnable;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isEnable = value;
				RaisePropertyChanged(() => IsEnable);
			}
		}

		/// <summary>
		/// Stores the tree depth passed in as b by CopyData.
		/// </summary>
		public int Leave
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return level;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				level = value;
				RaisePropertyChanged(() => Leave);
			}
		}

		/// <summary>
		/// The base returns only the stored image, while derived types fall back to an icon mapper.
		/// </summary>
		public virtual ImageSource Image
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return image;
			}
		}

		public int Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return index;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				index = value;
				RaisePropertyChanged(() => Index);
			}
		}

		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSelected;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isSelected = value;
				RaisePropertyChanged(() => IsSelected);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Returns Name as it is, which can be null before CopyData or a Name assignment.
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RaiseImageChanged()
		{
			RaisePropertyChanged(() => Image);
		}
	}
}
