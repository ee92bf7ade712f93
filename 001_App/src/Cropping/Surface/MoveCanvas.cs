/*
 * Draws a crop selection over its own area. A movable MaskOverlay marks the chosen rectangle, four
 * shaded rectangles cover everything outside it, and a bordered rectangle outlines a selection
 * while it is being drawn. The shared selectionRect field is what all of this is laid out from: a
 * CompositionTarget.Rendering handler hooked on load redraws the border and masks from it every
 * frame, and MaskOverlay writes into it through SetMask. The IMaskHost handler gets
 * OnShowMaskFinished when a selection is finished, and it gets ClipSnapshot with the overlay's
 * bounds on left-button drags and on double clicks on the overlay.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

using App.Masking;
using SelectionStyles;

namespace Cropping.Surface
{
	/// <summary>
	/// 遮罩层控件，提供选择框
	/// </summary>
	class MoveCanvas : System.Windows.Controls.Canvas
	{
		/// <summary>
		/// Created in OnLoaded, so members that touch it, such as InitializeSelection and
		/// ShowOverlay, must not run before the control has loaded.
		/// </summary>
		private Cropping.Thumbs.MaskOverlay overlay;
		/// <summary>
		/// Anchor of a drag-drawn selection; while it is null, UpdateSelection leaves the selection
		/// untouched.
		/// </summary>
		private System.Nullable<System.Windows.Point> startPoint;
		private System.Nullable<System.Windows.Point> currentPoint;
		/// <summary>
		/// Rectangle in canvas coordinates that the masks and border are drawn from; Rect.Empty
		/// makes UpdateMasks shade the whole canvas.
		/// </summary>
		private System.Windows.Rect selectionRect = System.Windows.Rect.Empty;
		/// <summary>
		/// Set when a rectangle has been produced; FinishSelection reports and shows a selection
		/// only while this is true, and ResetSelection clears it afterwards.
		/// </summary>
		private bool hasSelection;
		private readonly System.Windows.Shapes.Rectangle selectionBorder = new System.Windows.Shapes.Rectangle();
		private readonly System.Windows.Shapes.Rectangle leftMask = new System.Windows.Shapes.Rectangle();
		private readonly System.Windows.Shapes.Rectangle rightMask = new System.Windows.Shapes.Rectangle();
		private readonly System.Windows.Shapes.Rectangle topMask = new System.Windows.Shapes.Rectangle();
		private readonly System.Windows.Shapes.Rectangle bottomMask = new System.Windows.Shapes.Rectangle();
		/// <summary>
		/// Size used for the initial centered selection and for a release that did not move far
		/// enough to count as a drag; null turns off the latter.
		/// </summary>
		private System.Nullable<System.Windows.Size> fixedSize;
		private IMaskHost handler;
		private bool isMoving;
		private bool isActive;
		private bool canMove = true;

		public MoveCanvas()
		{
			this.Loaded += OnLoaded;
			this.Unloaded += OnUnloaded;
		}

		private void OnUnloaded(
						object sender,
						System.Windows.RoutedEventArgs e)
		{
			// Detaches the per-frame handler added in OnLoaded, so a removed canvas stops
			// redrawing its masks.
			System.Windows.Media.CompositionTarget.Rendering -= OnRendering;
		}

		private void InitializeSelection()
		{
			// Falls back to 100 by 100 when no size was set, so the first selection is never
			// empty.
			if(null == GetFixedSize())//size
			{
				SetFixedSize(new System.Windows.Size(100, 100));
			}
			double width = GetFixedSize().Value.Width;
			double height = GetFixedSize().Value.Height;
			overlay.Width = width;
			overlay.Height = height;
			overlay.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			overlay.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			hasSelection = true;
			// Centers the rectangle on the canvas; for a 400 by 300 canvas and the default size
			// this gives (150, 100, 100, 100).
			selectionRect = new System.Windows.Rect(
										(this.ActualWidth - this.overlay.Width) / 2,
										(this.ActualHeight - this.overlay.Height) / 2,
										width,
										height);
			FinishSelection();
		}

		void OnLoaded(
						object sender,
						System.Windows.RoutedEventArgs e)
		{
			Background = System.Windows.Media.Brushes.Transparent;
			leftMask.Fill = rightMask.Fill = topMask.Fill = bottomMask.Fill = SelectionResources.SelectionMaskBrush;
			leftMask.Cursor =
			rightMask.Cursor =
			topMask.Cursor =
			bottomMask.Cursor = System.Windows.Input.Cursors.SizeAll;

			// The left and top masks are pinned to the top-left, the right mask to the right edge
			// and the bottom mask to the bottom, so UpdateMasks only has to size them and shift
			// the top and bottom masks sideways.
			System.Windows.Controls.Canvas.SetLeft(this.leftMask, 0);
			System.Windows.Controls.Canvas.SetTop(this.leftMask, 0);
			System.Windows.Controls.Canvas.SetRight(this.rightMask, 0);
			System.Windows.Controls.Canvas.SetTop(this.rightMask, 0);
			System.Windows.Controls.Canvas.SetTop(this.topMask, 0);
			System.Windows.Controls.Canvas.SetBottom(this.bottomMask, 0);

			// The left mask's height is set here from the load-time height; UpdateMasks sets it
			// again only when there is no selection.
			leftMask.Height = this.ActualHeight;

			this.Children.Add(this.leftMask);                 //左侧         
			this.Children.Add(this.rightMask);                 //右侧      
			this.Children.Add(this.topMask);                 //上侧           
			this.Children.Add(this.bottomMask);                 //下侧    

			selectionBorder.Stroke = (SelectionResources.SelectionBorderBrush);
			selectionBorder.StrokeThickness = SelectionResources.SelectionBorderThickness.Left;
			// The border is added after the masks and the overlay after the border, so the overlay
			// sits on top and receives clicks inside the selection.
			this.Children.Add(selectionBorder);

			overlay = new Cropping.Thumbs.MaskOverlay(this);
			this.Children.Add(this.overlay);

			// Runs after the children exist, so FinishSelection can position the overlay.
			InitializeSelection();
			System.Windows.Media.CompositionTarget.Rendering += OnRendering;
		}

		private void UpdateSelectionBorder()
		{
			if(false == this.selectionRect.IsEmpty)
			{
				Canvas.SetLeft(selectionBorder, selectionRect.Left);
				Canvas.SetTop(selectionBorder, selectionRect.Top);
				selectionBorder.Width = selectionRect.Width;
				selectionBorder.Height = selectionRect.Height;
			}
		}

		/// <summary>
		/// Splits the area outside selectionRect into four strips: full-height left and right
		/// strips, plus top and bottom strips spanning the gap between them. For a 400 by 300
		/// canvas and a selection of (100, 50, 200, 100), the side strips are 100 wide, and the top
		/// and bottom strips start at x 100, are 200 wide, and are 50 and 150 high. Negative sizes,
		/// from a selection reaching past an edge, are clamped to zero.
		/// </summary>
		private void UpdateMasks()
		{
			var h = this.ActualHeight;
			var w = this.ActualWidth;

			// With no selection, the left mask alone covers the whole canvas and the other three
			// collapse to zero size.
			if(this.selectionRect.IsEmpty)
			{
				System.Windows.Controls.Canvas.SetLeft(this.leftMask, 0);
				System.Windows.Controls.Canvas.SetTop(this.leftMask, 0);
				this.leftMask.Width = w;
				this.leftMask.Height = h;

				this.rightMask.Width = this.rightMask.Height = this.topMask.Width = this.topMask.Height = this.bottomMask.Width = this.bottomMask.Height = 0;

				return;
			}

			{
				double tmp1 = selectionRect.Left;

				// Each size is written only when it differs, so frames with an unchanged selection
				// assign nothing.
				if(leftMask.Width != tmp1)
				{
					leftMask.Width = tmp1 < 0 ? 0 : tmp1;
				}

				tmp1 = ActualWidth - selectionRect.Right;

				if(rightMask.Width != tmp1)
				{
					rightMask.Width = tmp1 < 0 ? 0 : tmp1;
				}

				if(rightMask.Height != h)
				{
					rightMask.Height = h;
				}

				System.Windows.Controls.Canvas.SetLeft(this.topMask, this.leftMask.Width);
				System.Windows.Controls.Canvas.SetLeft(this.bottomMask, this.leftMask.Width);
				// Taken from the clamped side widths, so the top and bottom strips exactly fill
				// the space between the side strips.
				tmp1 = w - this.leftMask.Width - rightMask.Width;

				if(this.topMask.Width != tmp1)
				{
					this.topMask.Width = tmp1 < 0 ? 0 : tmp1;
				}

				tmp1 = selectionRect.Top;

				if(this.topMask.Height != tmp1)
				{
					this.topMask.Height = tmp1 < 0 ? 0 : tmp1;
				}

				// The bottom strip uses the same horizontal extent as the top strip.
				this.bottomMask.Width = this.topMask.Width;
				tmp1 = ActualHeight - selectionRect.Bottom;

				if(this.bottomMask.Height != tmp1)
				{
					bottomMask.Height = tmp1 < 0 ? 0 : tmp1;
				}
			}
		}

		public System.Nullable<System.Windows.Size> GetFixedSize()
		{
			return this.fixedSize;
		}
		public void SetFixedSize(System.Nullable<System.Windows.Size> size)
		{
			fixedSize = size;
		}

		public IMaskHost GetHandler()
		{
			return this.handler;
		}

		public void SetHandler(IMaskHost value)
		{
			handler = value;
		}

		/// <summary>
		/// 截取区域
		/// </summary>
		public void CommitClip()
		{
			if(null != GetHandler())
			{
				GetHandler().ClipSnapshot(GetOverlayBounds());
			}
		}

		public bool GetIsMoving()
		{
			return this.isMoving;
		}
		private void SetIsMoving(bool value)
		{
			isMoving = value;
		}

		public bool GetIsActive()
		{
			return this.isActive;
		}
		public void SetIsActive(bool value)
		{
			isActive = value;
		}

		/// <summary>
		/// 是否允许拖动
		/// </summary>
		public bool CanMove
		{
			get
			{
				return canMove;
			}
			set
			{
				canMove = value;
			}
		}
		/// <summary>
		/// True when the event comes from the canvas itself or from one of the four masks.
		/// </summary>
		private bool IsMaskSource(System.Windows.RoutedEventArgs e)
		{
			return e.Source.Equals(this)
				|| e.Source.Equals(leftMask)
				|| e.Source.Equals(rightMask)
				|| e.Source.Equals(topMask)
				|| e.Source.Equals(bottomMask);
		}


		protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			// Presses on the canvas or masks return without calling the base handler.
			if(IsMaskSource(e))
			{
				return;
			}

			if(e.Source.Equals(overlay))
			{
				HandleDoubleClick(e);
			}

			base.OnMouseLeftButtonDown(e);
		}

		protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			if(IsMaskSource(e))
			{
				return;
			}

			// Every move with the left button held, such as while the overlay is dragged, sends a
			// fresh snapshot of the overlay bounds to the handler.
			if(e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && null != this.GetHandler())//不是按下并移动的情况不要更新
			{
				SetIsMoving(true);
				CommitClip();
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
			SetIsMoving(false);

			// A release over the canvas or a mask rebuilds the selection from the drag anchor and
			// finishes it; a release elsewhere only clears the moving flag.
			if(IsMaskSource(e))
			{
				UpdateSelection(e, DragMode.Released);//处理区域调整方式
				FinishSelection();
			}
			base.OnMouseLeftButtonUp(e);
		}

		protected override void OnMouseRightButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
		}

		internal void HandleDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
		{
			// A ClickCount of 2 or more marks a double click; it takes a snapshot, then hides the
			// drawing border and clears the anchor.
			if(e.ClickCount >= 2)//双击
			{
				if(null != GetHandler())
				{
					GetHandler().ClipSnapshot(GetOverlayBounds());
					ResetSelection();
				}
			}
		}

		private void BeginSelection(System.Windows.Point point)
		{
			// Hides the overlay and shows the border while a new selection is drawn; capturing the
			// mouse keeps move and up events arriving after the pointer leaves the canvas.
			overlay.Visibility = System.Windows.Visibility.Collapsed;
			selectionBorder.Visibility = System.Windows.Visibility.Visible;
			startPoint = point;

			if(!IsMouseCaptured)
			{
				CaptureMouse();
			}
		}


		private void UpdateSelection(System.Windows.Input.MouseEventArgs e, DragMode mode)
		{
			// A move without the left button pressed drops the anchor, ending the drag.
			if(mode == MoveCanvas.DragMode.Moving && e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
			{
				this.startPoint = null;
			}
			if(startPoint != null)
			{
				this.currentPoint = (e.GetPosition(this));
				var oriPon = (System.Windows.Point)this.currentPoint;
				var sPon = (System.Windows.Point)this.startPoint;
				double currentX = oriPon.X;
				double currentY = oriPon.Y;
				double startX = sPon.X;
				double startY = sPon.Y;

				var width = startX - currentX;
				var height = startY - currentY;

				// It counts as a drag once either axis reaches the system minimum drag distance,
				// and the rectangle is normalised to start at the smaller coordinates: starting at
				// (50, 40) and ending at (20, 100) gives (20, 40, 30, 60).
				if(Math.Abs(width) >= System.Windows.SystemParameters.MinimumHorizontalDragDistance
					|| Math.Abs(height) >= System.Windows.SystemParameters.MinimumVerticalDragDistance)
				{
					this.hasSelection = true;
					double left = currentX < startX ? currentX : startX;
					double top = currentY < startY ? currentY : startY;
					double absWidth = width < 0 ? -width : width;
					double absHeight = height < 0 ? -height : height;

					this.selectionRect = new System.Windows.Rect(left, top, absWidth, absHeight);
				}
				else if(null != GetFixedSize() && mode == MoveCanvas.DragMode.Released)
				{
					this.hasSelection = true;
					selectionRect = new System.Windows.Rect(oriPon.X, oriPon.Y, GetFixedSize().Value.Width, GetFixedSize().Value.Height);
				}
				else
				{
					this.hasSelection = false;
				}
			}
		}

		internal void SetMask(System.Windows.Rect bounds)
		{
			// Only stores the rectangle; the masks and border pick it up on the next rendered
			// frame.
			selectionRect = bounds;
		}

		/// <summary>
		/// 完成当前输出区域
		/// </summary>
		private void FinishSelection()
		{
			// Capture is released first, so it is freed even when nothing was selected.
			if(IsMouseCaptured)
			{
				ReleaseMouseCapture();
			}

			if(this.hasSelection)
			{
				if(null != GetHandler())
				{
					GetHandler().OnShowMaskFinished(this.selectionRect);
				}

				ShowOverlay(this.selectionRect);
				ResetSelection();
			}
		}

		private void ResetSelection()
		{
			hasSelection = false;
			this.selectionBorder.Visibility = System.Windows.Visibility.Collapsed;
			this.startPoint = null;
			this.currentPoint = null;
		}

		private void ShowOverlay(System.Windows.Rect bounds)
		{
			// Rectangles smaller than the overlay's minimum size leave the overlay unchanged,
			// although FinishSelection has already reported them to the handler.
			if(bounds.Width < overlay.MinWidth || bounds.Height < overlay.MinHeight)
			{
				return;
			}

			overlay.Width = bounds.Width;
			overlay.Height = bounds.Height;
			System.Windows.Controls.Canvas.SetLeft(overlay, bounds.Left);
			System.Windows.Controls.Canvas.SetTop(overlay, bounds.Top);
			overlay.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// 获得设置的区域
		/// </summary>
		private System.Windows.Rect GetOverlayBounds()
		{
			// Position comes from the Canvas attached properties and size from the rendered size,
			// so the result reflects the last layout pass.
			return new System.Windows.Rect(System.Windows.Controls.Canvas.GetLeft(this.overlay), System.Windows.Controls.Canvas.GetTop(this.overlay), overlay.ActualWidth, overlay.ActualHeight);
		}

		private void OnRendering(
						object sender,
						System.EventArgs e)
		{
			// Runs once per rendered frame and derives the border and masks from selectionRect
			// again.
			this.UpdateSelectionBorder();
			UpdateMasks();
		}

		/// <summary>
		/// Moving lets a released button cancel the drag; Released enables the fixed-size fallback
		/// for short clicks.
		/// </summary>
		private enum DragMode
		{
			Moving,
			Released
		}
	}
}
