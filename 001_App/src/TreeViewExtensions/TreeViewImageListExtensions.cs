using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TreeViewExtensions
{
	/// <summary>
	/// The TreeViewImageListExtensions static class contains a few extension methods related to the TreeView control.
	/// </summary>
	public static class TreeViewImageListExtensions
	{
		/// <summary>
		/// Retrieves the current image list for the specified control.
		/// </summary>
		/// <param name="treeView">The target control.</param>
		/// <param name="kind">The image list to return.</param>
		/// <returns>The handle of the specified image list.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IntPtr GetTreeViewImageList(this TreeView treeView, TreeViewImageListExtensions.TreeViewImageListKind kind)
		{
			// 4360 is TVM_GETIMAGELIST (TV_FIRST 0x1100 plus 8); the kind goes in wParam, and a
			// zero result means no list of that kind is attached.
			return new IntPtr(ImageListInterop.SendMessageNative.SendMessage(treeView.Handle, 4360u, (uint)kind, IntPtr.Zero));
		}

		/// <summary>
		/// Sets the image list to associate with the specified control.
		/// </summary>
		/// <param name="treeView">The target control.</param>
		/// <param name="kind">The type of image list to set.</param>
		/// <param name="imageListHandle">The handle of the image list.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetTreeViewImageList(this TreeView treeView, TreeViewImageListExtensions.TreeViewImageListKind kind, IntPtr imageListHandle)
		{
			// 4361 is TVM_SETIMAGELIST (TV_FIRST 0x1100 plus 9); the handle is attached as it is,
			// so it has to outlive its use by the control, and the previous list's handle is
			// discarded.
			ImageListInterop.SendMessageNative.SendMessage(treeView.Handle, 4361u, (uint)kind, imageListHandle);
		}

		/// <summary>
		/// The TreeViewImageListKind enum describes the type of <see cref="T:System.Windows.Forms.ImageList" /> contained within
		/// the TreeView control.
		/// </summary>
		public enum TreeViewImageListKind
		{
			/// <summary>
			/// The normal-sized icon image list.
			/// </summary>
			Normal = 0
		}
	}
}
