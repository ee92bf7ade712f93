/*
 * Code-behind for a video player control that wraps a MediaElement and hands playback to a
 * MediaPlayerViewModel set as its DataContext. A Source dependency property forwards new paths
 * into the view model, and a null source also stops playback. A size button opens a popup menu
 * whose items choose the player's Stretch, and ApplyStretch keeps the stored value, the check
 * marks and the element in step. Pressing the slider pauses playback, releasing it resumes only
 * after a seek, and media that ends loops from the start.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using App.Text;
using Localization2;
using MediaPlayback;

namespace MediaPlayer.Views
{
	public partial class MediaPlayerView : UserControl
	{
		private MediaPlayerViewModel viewModel;

		/// <summary>
		/// Slider value captured on mouse down and compared on mouse up to tell a seek from a plain
		/// click.
		/// </summary>
		private double sliderValueOnPress;

		private Stretch currentStretch;

		/// <summary>
		/// Shared by all instances, so the menu item style is looked up in application resources
		/// only on the first InitializeSizeMenu call.
		/// </summary>
		private static Style menuItemStyle;

		private ContextMenu sizeMenu;

		private Dictionary<Stretch, MenuItem> stretchMenuItems;

		public static readonly DependencyProperty SourceProperty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MediaPlayerView()
		{
			currentStretch = Stretch.Uniform;
			// This must run first, because InitializeSizeMenu and the view model use the named
			// elements it creates: btnSize, myPlayer and processSlider.
			InitializeComponent();
			InitializeSizeMenu();
			viewModel = new MediaPlayerViewModel(myPlayer);
			base.DataContext = viewModel;
			processSlider.PreviewMouseLeftButtonDown += OnSliderMouseDown;
			processSlider.PreviewMouseLeftButtonUp += OnSliderMouseUp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSliderMouseUp(object sender, MouseButtonEventArgs e)
		{
			// A press and release with no change in value is not a seek, so playback stays paused.
			if (sliderValueOnPress != processSlider.Value)
			{
				viewModel.Play();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSliderMouseDown(object sender, MouseButtonEventArgs e)
		{
			myPlayer.Pause();
			sliderValueOnPress = processSlider.Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetAndPlay()
		{
			// Runs the stop command and then the play command, in that order.
			viewModel.GetStopCommand().Execute();
			viewModel.PlayCommand.Execute();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopMedia()
		{
			viewModel.GetStopCommand().Execute();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMediaEnded(object sender, RoutedEventArgs e)
		{
			// Rewinding to zero and playing again makes the media loop.
			myPlayer.Position = default(TimeSpan);
			myPlayer.Play();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MediaElement GetPlayerElement()
		{
			return myPlayer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMediaOpened(object sender, RoutedEventArgs e)
		{
		}

		public string Source {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return (string)GetValue(SourceProperty);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				SetValue(SourceProperty, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetVideoHeight()
		{
			return myPlayer.NaturalVideoHeight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetVideoWidth()
		{
			return myPlayer.NaturalVideoWidth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Stretch GetStretch()
		{
			return currentStretch;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStretch(Stretch stretch)
		{
			currentStretch = stretch;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeSizeMenu()
		{
			btnSize.Initialized += OnSizeButtonInitialized;
			btnSize.Click += OnSizeButtonClick;
			sizeMenu = new ContextMenu();
			sizeMenu.Padding = new Thickness(0.0);
			sizeMenu.Style = (Style)Application.Current.FindResource(ResourceStrings.StringTable.GetString(24880));
			int num = 30;
			object obj = menuItemStyle;
			if (obj == null)
			{
				obj = (Style)Application.Current.FindResource(ResourceStrings.StringTable.GetString(24924));
				menuItemStyle = (Style)obj;
			}
			Style value = (Style)obj;
			MenuItem value2 = new MenuItem
			{
				Header = StringExtensions.ResolveText(UiStrings.normal),
				Style = value,
				Height = num
			};
			MenuItem value3 = new MenuItem
			{
				Header = StringExtensions.ResolveText(UiStrings.stretch),
				Style = value,
				Height = num
			};
			MenuItem value4 = new MenuItem
			{
				Header = StringExtensions.ResolveText(UiStrings.cut),
				Style = value,
				Height = num
			};
			stretchMenuItems = new Dictionary<Stretch, MenuItem>();
			stretchMenuItems.Add(Stretch.Uniform, value2);
			stretchMenuItems.Add(Stretch.Fill, value3);
			stretchMenuItems.Add(Stretch.UniformToFill, value4);
			// None is what Cut applies, and UniformToFill maps to the same item, so all four
			// Stretch values have an entry for the lookup in UpdateMenuChecks.
			stretchMenuItems.Add(Stretch.None, value4);
			value2.Click += OnNormalClick;
			value3.Click += OnStretchClick;
			value4.Click += OnCutClick;
			// This runs before the items are added to sizeMenu, so UpdateMenuChecks has nothing to
			// clear yet but still checks the Normal item through the map.
			ApplyStretch(Stretch.Uniform);
			sizeMenu.Items.Add(value2);
			sizeMenu.Items.Add(value3);
			sizeMenu.Items.Add(value4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateMenuChecks()
		{
			// Clearing every item first leaves only the current stretch checked, and Cut stays
			// checked for both None and UniformToFill.
			foreach (MenuItem item in sizeMenu.Items)
			{
				item.IsChecked = false;
				item.Icon = null;
			}
			if (stretchMenuItems != null)
			{
				stretchMenuItems[GetStretch()].IsChecked = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyStretch(Stretch stretch)
		{
			// The stretch is stored first because UpdateMenuChecks reads it back through
			// GetStretch.
			SetStretch(stretch);
			UpdateMenuChecks();
			myPlayer.Stretch = stretch;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSizeButtonClick(object sender, RoutedEventArgs e)
		{
			sizeMenu.PlacementTarget = btnSize;
			sizeMenu.Placement = PlacementMode.Top;
			sizeMenu.IsOpen = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSizeButtonInitialized(object sender, EventArgs e)
		{
			// Clearing the button's own context menu keeps a right-click from opening one, so
			// sizeMenu opens only from OnSizeButtonClick, above the button.
			btnSize.ContextMenu = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// This acts only while the DataContext is a MediaPlayerViewModel. A null new value
			// clears VideoSource and also runs the stop command.
			if ((d as MediaPlayerView)?.DataContext is MediaPlayerViewModel playerViewModel)
			{
				playerViewModel.VideoSource = e.NewValue?.ToString();
				if (e.NewValue == null)
				{
					playerViewModel.GetStopCommand().Execute();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPlayerMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// WPF raises this event twice for a double click, first with ClickCount 1 and then
			// with 2, so a double click runs PlayCommand before FullViewCommand.
			if (e.ClickCount == 1)
			{
				viewModel.PlayCommand.Execute();
			}
			else if (e.ClickCount == 2)
			{
				viewModel.FullViewCommand.Execute();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static MediaPlayerView()
		{
			// Registers Source as a string property with a null default and OnSourceChanged as its
			// change callback. The property name comes from the string table.
			SourceProperty = DependencyProperty.Register(ResourceStrings.StringTable.GetString(3634), typeof(string), typeof(MediaPlayerView), new PropertyMetadata(null, OnSourceChanged));
		}
	}
}
