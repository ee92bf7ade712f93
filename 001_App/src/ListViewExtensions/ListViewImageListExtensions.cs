using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using App.Imaging2;

namespace ListViewExtensions
{
	/// <summary>
	/// The ListViewImageListExtensions static class contains a few extension methods related to the ListView control.
	/// </summary>
	public static class ListViewImageListExtensions
	{
		/// <summary>
		/// Sends LVM_SETIMAGELIST with a null image list for the specified control.
		/// </summary>
		/// <param name="listView">The target control.</param>
		/// <param name="kind">The image list to detach.</param>
		/// <returns>The handle of the image list that was previously associated with the control.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr SetListViewImageListHandle(this ListView listView, ListViewImageListExtensions.ListViewImageListKind kind)
		{
			// The message number is passed as a decimal literal; 4099 is LVM_SETIMAGELIST
			// (LVM_FIRST 0x1000 plus 3), and the kind is sent as wParam so it picks which list is
			// detached.
			return new IntPtr(ImageListInterop.SendMessageNative.SendMessage(listView.Handle, 4099u, (uint)kind, IntPtr.Zero));
		}

		/// <summary>
		/// Sets the image list to associate with the specified control.
		/// </summary>
		/// <param name="listView">The target control.</param>
		/// <param name="kind">The type of image list to set.</param>
		/// <param name="imageListHandle">The handle of the image list.</param>
		/// <remarks>
		/// For the group header image list the LVM_SETIMAGELIST message is sent to the control.
		/// For the other kinds the icons are copied from the unmanaged image list into a new
		/// <see cref="T:System.Windows.Forms.ImageList" /> that is assigned to the control.
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetListViewImageList(this ListView listView, ListViewImageListExtensions.ListViewImageListKind kind, IntPtr imageListHandle)
		{
			// Only the group header list is attached by handle; the control then uses the
			// unmanaged list directly and the copy below is skipped.
			if (kind == ListViewImageListExtensions.ListViewImageListKind.GroupHeader)
			{
				ImageListInterop.SendMessageNative.SendMessage(listView.Handle, 4099u, (uint)kind, imageListHandle);
				return;
			}
			int maxWidth;
			int maxHeight;
			// Every icon is assumed to share this one size, so the managed list is sized to match;
			// icons of another size would be rescaled when added.
			ImageListNative.ImageList_GetIconSize(imageListHandle, out maxWidth, out maxHeight);
			int num = ImageListNative.ImageList_GetImageCount(imageListHandle);
			ImageList imageList = new ImageList()
			{
				ImageSize = new Size(maxWidth, maxHeight)
			};
			// When the image list is empty or the handle is invalid the count is zero or less, and
			// an empty ImageList is still assigned.
			for (int i = 0; i < num; i++)
			{
				// Each call creates a new icon handle, with flags 0 for normal drawing;
				// Icon.FromHandle does not take ownership of that handle.
				IntPtr intPtr = ImageListNative.ImageList_GetIcon(imageListHandle, i, 0u);
				Icon icon = Icon.FromHandle(intPtr);
				try
				{
					imageList.Images.Add(icon);
				}
				finally
				{
					icon.Dispose();
					CursorInterop.CursorHandle.DestroyIcon(intPtr);
				}
			}
			// The kind values match the list view's own image list numbering, so the same enum
			// serves both this switch and the wParam of the message.
			switch (kind)
			{
				case ListViewImageListExtensions.ListViewImageListKind.Normal:
				{
					listView.LargeImageList = imageList;
					break;
				}
				case ListViewImageListExtensions.ListViewImageListKind.Small:
				{
					listView.SmallImageList = imageList;
					break;
				}
				case ListViewImageListExtensions.ListViewImageListKind.State:
				{
					listView.StateImageList = imageList;
					break;
				}
				default:
				{
					// Reached only for a kind value outside the enum, because GroupHeader has
					// already returned above.
					throw new ArgumentOutOfRangeException(ResourceStrings.StringTable.dlkG5CVw4QA(2238));
				}
			}
		}

		/// <summary>
		/// The ListViewImageListKind enum describes the type of <see cref="T:System.Windows.Forms.ImageList" /> contained within
		/// the ListView control.
		/// </summary>
		public enum ListViewImageListKind
		{
			/// <summary>
			/// The normal-sized icon image list.
			/// </summary>
			Normal = 0,
			/// <summary>
			/// Small icons, assigned to SmallImageList.
			/// </summary>
			Small = 1,
			/// <summary>
			/// State images, assigned to StateImageList.
			/// </summary>
			State = 2,
			/// <summary>
			/// Sent to the control by handle rather than copied into a managed ImageList.
			/// </summary>
			GroupHeader = 3
		}
	}
}
