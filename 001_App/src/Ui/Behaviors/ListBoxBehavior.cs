/*
 * Adds mouse-wheel forwarding and hover-driven image switching to any ListBox that sets the
 * attached integer mode property. A mode change on a styled ListBox subscribes its preview
 * mouse-wheel and Loaded events. On Loaded, each generated item container is searched for a
 * ContentPresenter whose template holds an element named by HoverImageName, and that element gets
 * mouse enter and leave handlers. Entering or leaving rebinds the image's Source to a different
 * ancestor while keeping its converter.
 */
namespace Ui.Behaviors;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using VisualTreeHelpers;


public class ListBoxBehavior
{
	public static readonly DependencyProperty BehaviorModeProperty = DependencyProperty.RegisterAttached(nameof(BehaviorModeProperty), typeof(int), typeof(ListBoxBehavior), new PropertyMetadata(0, OnBehaviorModeChanged));
	public static readonly string HoverImageName = "PART_Thumb";
	public static int GetBehaviorMode(DependencyObject element)
	{
		return (int)element.GetValue(BehaviorModeProperty);
	}
	public static void SetBehaviorMode(DependencyObject element, int value)
	{
		element.SetValue(BehaviorModeProperty, value);
	}
	/// <summary>
	/// Runs on any change of the mode value, whatever the new value is; elements that are not
	/// ListBox controls are ignored.
	/// </summary>
	static void OnBehaviorModeChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
	{
		var listBox = element as ListBox;
		if (listBox != null)
		{
			Attach(listBox, null);
		}
		return;
	}
	static void Attach(object sender, RoutedEventArgs args)
	{
		try
		{
			var listBox = sender as ListBox;
			if (listBox == null || listBox.Style == null)
			{
				return;
			}

			// Removing each handler before adding it keeps exactly one subscription when the mode
			// changes more than once.
			listBox.PreviewMouseWheel -= OnPreviewMouseWheel;
			listBox.PreviewMouseWheel += OnPreviewMouseWheel;
			listBox.Loaded -= OnListBoxLoaded;
			listBox.Loaded += OnListBoxLoaded;;
		} catch (Exception ex)
		{
			throw ex;
		}
	}
	static void OnListBoxLoaded(object sender, RoutedEventArgs args)
	{
		var listBox = sender as ListBox;
		foreach (var item in listBox.Items)
		{
			// Items whose containers have not been generated yet come back as null and are
			// skipped, so they get no hover handlers.
			var container = (ListBoxItem) listBox.ItemContainerGenerator.ContainerFromItem(item);
			if (container != null)
			{
				HookItem(listBox, container);
			}
		}
		return;
	}
	static void HookItem(ListBox listBox, ListBoxItem container)
	{
		var presenter = VisualTreeSearch.FindChildOfType<ContentPresenter>(container);
		if (presenter == null)
		{
			return;
		}

		// The name is looked up inside the presenter's data template, not the item's control
		// template; presenters without a template yield null and are skipped.
		var part = presenter.ContentTemplate?.FindName(HoverImageName, presenter) as FrameworkElement;
		if (part == null)
		{
			return;
		}
		part.MouseEnter -= OnImageMouseEnter;
		part.MouseEnter += OnImageMouseEnter;
		part.MouseLeave -= OnImageMouseLeave;
		part.MouseLeave += OnImageMouseLeave;;
		return;
	}
	static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs args)
	{
		var listBox = sender as ListBox;
		// A fresh event copying the device, timestamp and delta is raised as the bubbling
		// MouseWheel event with the list box as source, so the list box and its ancestors receive
		// it.
		var forwarded = new MouseWheelEventArgs(args.MouseDevice, args.Timestamp, args.Delta);
		forwarded.RoutedEvent = UIElement.MouseWheelEvent;
		forwarded.Source = sender;
		listBox.RaiseEvent(forwarded);
		return;
	}
	static void OnImageMouseLeave(object sender, MouseEventArgs args)
	{
		UpdateImageBinding(sender, false);
		return;
	}
	static void OnImageMouseEnter(object sender, MouseEventArgs args)
	{
		UpdateImageBinding(sender, true);
		return;
	}
	static void UpdateImageBinding(object sender, bool isHovered)
	{
		var image = sender as Image;
		// The current binding is read only to copy its converter and parameter, so the new binding
		// still turns the boolean into an image source.
		var expression = image.GetBindingExpression(Image.SourceProperty);
		var path = "TabItem.IsSelected";
		RelativeSource source;
		// Hovering resolves the path against the nearest TabItem ancestor; leaving resolves it
		// against the second ListBox ancestor up the tree.
		if (isHovered)
		{
			source = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TabItem), 1);
		} else
		{
			source = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBox), 2);
		};
		// The extra settings are set on the binding's RelativeSource, not appended to the path.
		var binding = new Binding(path);
		binding.Converter = expression.ParentBinding.Converter;
		binding.ConverterParameter = expression.ParentBinding.ConverterParameter;
		binding.RelativeSource = source;
		image.SetBinding(Image.SourceProperty, binding);
		return;
	}
	static void ResetImageBinding(Image image)
	{
		var binding = new Binding();
		binding.Path = new PropertyPath("TabItem.IsSelected");
		var source = new RelativeSource();
		source.AncestorType = typeof(ListBox);
		source.AncestorLevel = 2;
		binding.RelativeSource = source;
		image.SetBinding(Image.SourceProperty, binding);
		return;
	}
}
