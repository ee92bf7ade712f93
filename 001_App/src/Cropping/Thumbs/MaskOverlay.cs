/*
 * A selection box owned by a MoveCanvas. Its position comes from Canvas attached properties and
 * its size from Width and Height. Each change made through its methods is also pushed to the owner
 * with SetMask, so the surrounding masks follow on the next rendered frame.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using Cropping.Surface;

namespace Cropping.Thumbs
{
	/// <summary>
	/// 遮罩选择控件。控件大小将决定遮罩选择框的大小。
	/// </summary>
	class MaskOverlay : System.Windows.Controls.ContentControl
	{
		private MoveCanvas canvas;
		public MaskOverlay(MoveCanvas owner)
		{
			canvas = owner;
		}

		/// <summary>
		/// Removes the focus visual, looks up the default style under this type, and sets a minimum
		/// size of 5 that MoveCanvas.ShowOverlay checks before placing the overlay.
		/// </summary>
		static MaskOverlay()
		{
			System.Type type = typeof(Cropping.Thumbs.MaskOverlay);
			System.Windows.FrameworkElement.FocusVisualStyleProperty.OverrideMetadata(
									type,
									new System.Windows.FrameworkPropertyMetadata(
									null));
			System.Windows.FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
									type,
									new System.Windows.FrameworkPropertyMetadata(type));

			System.Windows.FrameworkElement.MinWidthProperty.OverrideMetadata(
									type,
									new System.Windows.FrameworkPropertyMetadata(5.0));
			System.Windows.FrameworkElement.MinHeightProperty.OverrideMetadata(
									type,
									new System.Windows.FrameworkPropertyMetadata(5.0));
		}

		/// <summary>
		/// 设置当前选择框的区域
		/// </summary>
		public void ApplyBounds(System.Windows.Rect bounds)
		{
			System.Windows.Controls.Canvas.SetLeft(this, bounds.X);
			System.Windows.Controls.Canvas.SetTop(this, bounds.Y);
			this.Width = bounds.Width;
			this.Height = bounds.Height;
			canvas.SetMask(bounds);
		}

		public void MoveBy(System.Windows.Point offset)
		{
			// Needs Left and Top already set, because unset attached values read as NaN; at (10,
			// 20), an offset of (5, -3) moves the box to (15, 17).
			double left = System.Windows.Controls.Canvas.GetLeft(this) + offset.X;
			double top = System.Windows.Controls.Canvas.GetTop(this) + offset.Y;

			System.Windows.Controls.Canvas.SetLeft(this, left);
			System.Windows.Controls.Canvas.SetTop(this, top);

			canvas.SetMask(new System.Windows.Rect(left, top, this.Width, this.Height));
		}
	}
}
