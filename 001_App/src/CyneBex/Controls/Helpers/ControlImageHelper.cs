/*
 * Stores up to five ImageBrush values per element as attached properties: normal, mouse-over,
 * pressed, disabled and selected, for templates to pick by state. The static constructor registers
 * each property without metadata, so unset values read as null and no change callback runs. Each
 * Get/Set pair only reads or writes its own property on the given element.
 */
using System.Windows;
using System.Windows.Media;
using static ResourceStrings.StringTable;
namespace CyneBex.Controls.Helpers
{
    public class ControlImageHelper
    {
        public static readonly DependencyProperty NormalImageProperty;

		public static void SetNormalImage(DependencyObject obj, ImageBrush value)
		{
			obj.SetValue(NormalImageProperty, value);
		}

		public static ImageBrush GetNormalImage(DependencyObject obj)
		{
			// The cast yields null when nothing was set. SetValue rejects values that are not
			// ImageBrush, so the cast never sees another type.
			return (ImageBrush)obj.GetValue(NormalImageProperty);
		}

		public static readonly DependencyProperty MouseOverImageProperty;

		public static void SetMouseOverImage(DependencyObject obj, ImageBrush value)
		{
			obj.SetValue(MouseOverImageProperty, value);
		}

		public static ImageBrush GetMouseOverImage(DependencyObject obj)
		{
			return (ImageBrush)obj.GetValue(MouseOverImageProperty);
		}

		public static readonly DependencyProperty MousePressedImageProperty;

		/// <summary>
		/// These accessors use DisabledImageProperty, which is declared after them. Order does not
		/// matter because the static constructor fills every field before any accessor runs.
		/// </summary>
		public static void SetDisabledImage(DependencyObject obj, ImageBrush value)
		{
			obj.SetValue(DisabledImageProperty, value);
		}

		public static ImageBrush GetDisabledImage(DependencyObject obj)
		{
			return (ImageBrush)obj.GetValue(DisabledImageProperty);
		}

		public static readonly DependencyProperty DisabledImageProperty;

		public static void SetMousePressedImage(DependencyObject obj, ImageBrush value)
		{
			obj.SetValue(MousePressedImageProperty, value);
		}

		public static ImageBrush GetMousePressedImage(DependencyObject obj)
		{
			return (ImageBrush)obj.GetValue(MousePressedImageProperty);
		}

		public static readonly DependencyProperty SelectedImageProperty;

		public static void SetSelectedImage(DependencyObject obj, ImageBrush value)
		{
			obj.SetValue(SelectedImageProperty, value);
		}

		public static ImageBrush GetSelectedImage(DependencyObject obj)
		{
			return (ImageBrush)obj.GetValue(SelectedImageProperty);
		}

		/// <summary>
		/// Registration passes no PropertyMetadata, so every image defaults to null and changing
		/// one triggers no code here.
		/// </summary>
		static ControlImageHelper()
		{
			NormalImageProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39144), typeof(ImageBrush), typeof(ControlImageHelper));
			MouseOverImageProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39170), typeof(ImageBrush), typeof(ControlImageHelper));
			MousePressedImageProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39202), typeof(ImageBrush), typeof(ControlImageHelper));
			DisabledImageProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39240), typeof(ImageBrush), typeof(ControlImageHelper));
			SelectedImageProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39268), typeof(ImageBrush), typeof(ControlImageHelper));
		}
    }
}
