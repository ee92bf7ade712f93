/*
 * Adds attached properties that either carry values for styles to read or turn a plain Button into
 * a window-chrome button. The static constructor registers every property and attaches change
 * callbacks to CanMin, CanMax, CanCloced and ContentDirection. When one of the three Can* flags
 * changes on a Button that has no Command, a Click handler is attached. That handler uses
 * Window.GetWindow to find the hosting window and then minimizes it, toggles it between maximized
 * and normal, or closes it. IsUnderlined and ButtonWidth only store values, and ButtonWidth is
 * inherited down the element tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static ResourceStrings.StringTable;
namespace CyneBex.Controls.Helpers
{
    public static class ControlHelper
    {
        public static readonly DependencyProperty IsUnderlinedProperty;

		public static readonly DependencyProperty ContentDirectionProperty;

		public static readonly DependencyProperty ButtonWidthProperty;

		public static readonly DependencyProperty CanMinProperty;

		public static readonly DependencyProperty CanMaxProperty;

		public static readonly DependencyProperty CanClocedProperty;

		/// <summary>
		/// The attribute only limits designer listing to TabControl. The getter accepts any
		/// UIElement, and nothing in this class reacts to the value.
		/// </summary>
		[AttachedPropertyBrowsableForType(typeof(TabControl))]
		public static bool GetIsUnderlined(UIElement element)
		{
			return (bool)element.GetValue(IsUnderlinedProperty);
		}

		public static void SetIsUnderlined(UIElement element, bool value)
		{
			element.SetValue(IsUnderlinedProperty, value);
		}

		[AttachedPropertyBrowsableForType(typeof(ToggleButton))]
		public static FlowDirection GetContentDirection(UIElement element)
		{
			return (FlowDirection)element.GetValue(ContentDirectionProperty);
		}

		public static void SetContentDirection(UIElement element, FlowDirection value)
		{
			element.SetValue(ContentDirectionProperty, value);
		}

		/// <summary>
		/// This callback only validates the target. It throws when the value changes on anything
		/// other than a ToggleButton and does not apply the direction itself.
		/// </summary>
		private static void OnContentDirectionChanged(DependencyObject arg1, DependencyPropertyChangedEventArgs arg2)
		{
			ToggleButton toggleButton = arg1 as ToggleButton;
			if (toggleButton == null)
			{
				throw new InvalidOperationException(dlkG5CVw4QA(39298));
			}
		}

		public static double GetButtonWidth(DependencyObject obj)
		{
			return (double)obj.GetValue(ButtonWidthProperty);
		}

		public static void SetButtonWidth(DependencyObject obj, double value)
		{
			obj.SetValue(ButtonWidthProperty, value);
		}

		public static void SetCanMin(DependencyObject obj, bool value)
		{
			obj.SetValue(CanMinProperty, value);
		}

		public static bool GetCanMin(DependencyObject obj)
		{
			return (bool)obj.GetValue(CanMinProperty);
		}

		/// <summary>
		/// On each change of the value, a Button without a Command gets an anonymous Click handler
		/// that minimizes the window containing it. A button bound to a Command is left to that
		/// command.
		/// </summary>
		public static void OnCanMinChanged(DependencyObject arg1, DependencyPropertyChangedEventArgs arg2)
		{
			Button btn = arg1 as Button;
			if (btn != null && btn.Command == null)
			{
				btn.Click += delegate
				{
					Window window = Window.GetWindow(btn);
					if (window != null)
					{
						window.WindowState = WindowState.Minimized;
					}
				};
			}
		}

		public static void SetCanMax(DependencyObject obj, bool value)
		{
			obj.SetValue(CanMaxProperty, value);
		}

		public static bool GetCanMax(DependencyObject obj)
		{
			return (bool)obj.GetValue(CanMaxProperty);
		}

		/// <summary>
		/// Removing the handler before adding it keeps at most one subscription per button, so
		/// setting true, then false, then true leaves one handler. The handler is reattached only
		/// when the new value is true and no Command is set.
		/// </summary>
		public static void OnCanMaxChanged(DependencyObject arg1, DependencyPropertyChangedEventArgs arg2)
		{
			Button btn = arg1 as Button;
			if (btn != null)
			{
				btn.Click -= OnMaxButtonClick;
			}
			if (btn != null && btn.Command == null && (bool)arg2.NewValue)
			{
				btn.Click += OnMaxButtonClick;
			}
		}

		/// <summary>
		/// A minimized or normal window goes to Maximized, and a maximized one goes to Normal.
		/// Padding then follows the resulting state: zero when maximized, 15 on every side
		/// otherwise, so restoring a maximized window gives Thickness(15).
		/// </summary>
		private static void OnMaxButtonClick(object sender, RoutedEventArgs e)
		{
			Window window = Window.GetWindow((DependencyObject)sender);
			if (window != null)
			{
				if (window.WindowState != WindowState.Maximized)
				{
					window.WindowState = WindowState.Maximized;
				}
				else
				{
					window.WindowState = WindowState.Normal;
				}
				if (window.WindowState == WindowState.Maximized)
				{
					window.Padding = default(Thickness);
				}
				else
				{
					window.Padding = new Thickness(15.0);
				}
			}
		}

		public static void SetCanCloced(DependencyObject obj, bool value)
		{
			obj.SetValue(CanClocedProperty, value);
		}

		public static bool GetCanCloced(DependencyObject obj)
		{
			return (bool)obj.GetValue(CanClocedProperty);
		}

		/// <summary>
		/// This follows the same remove-then-add pattern as OnCanMaxChanged, so the close handler
		/// is attached at most once and only while the value is true.
		/// </summary>
		public static void OnCanClocedChanged(DependencyObject arg1, DependencyPropertyChangedEventArgs arg2)
		{
			Button btn = arg1 as Button;
			if (btn != null)
			{
				btn.Click -= OnCloseButtonClick;
			}
			if (btn != null && btn.Command == null && (bool)arg2.NewValue)
			{
				btn.Click += OnCloseButtonClick;
			}
		}

		/// <summary>
		/// A button that is not hosted in a Window does nothing when clicked.
		/// </summary>
		private static void OnCloseButtonClick(object sender, RoutedEventArgs e)
		{
			Window window = Window.GetWindow((DependencyObject)sender);
			if (window != null)
			{
				window.Close();
			}
		}

		/// <summary>
		/// Change callbacks fire only when the value differs from these defaults (false and
		/// LeftToRight). Declaring a default value in XAML therefore attaches no handler and raises
		/// no exception. ButtonWidth defaults to 22.0 and triggers a re-arrange when changed.
		/// </summary>
		static ControlHelper()
		{
			IsUnderlinedProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39448), typeof(bool), typeof(ControlHelper), new PropertyMetadata(false));
			ContentDirectionProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39476), typeof(FlowDirection), typeof(ControlHelper), new FrameworkPropertyMetadata(FlowDirection.LeftToRight, OnContentDirectionChanged));
			ButtonWidthProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39512), typeof(double), typeof(ControlHelper), new FrameworkPropertyMetadata(22.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.Inherits));
			CanMinProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39538), typeof(bool), typeof(ControlHelper), new PropertyMetadata(false, OnCanMinChanged));
			CanMaxProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39554), typeof(bool), typeof(ControlHelper), new PropertyMetadata(false, OnCanMaxChanged));
			CanClocedProperty = DependencyProperty.RegisterAttached(dlkG5CVw4QA(39570), typeof(bool), typeof(ControlHelper), new PropertyMetadata(false, OnCanClocedChanged));
		}
    }
}
