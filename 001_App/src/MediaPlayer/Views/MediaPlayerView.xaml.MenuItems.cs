/*
 * Click handlers for the three video size menu items. Each one sets or clears the player's clip
 * and then passes its Stretch to ApplyStretch, which stores it, updates the menu checks and
 * applies it to the element.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

namespace MediaPlayer.Views
{
	public partial class MediaPlayerView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnNormalClick(object sender, RoutedEventArgs e)
		{
			// Normal and Stretch remove any clip that Cut left behind.
			myPlayer.Clip = null;
			ApplyStretch(Stretch.Uniform);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnStretchClick(object sender, RoutedEventArgs e)
		{
			myPlayer.Clip = null;
			ApplyStretch(Stretch.Fill);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCutClick(object sender, RoutedEventArgs e)
		{
			// Cut shows the video unscaled and clips it to a rectangle at the top-left, sized to
			// the primary screen's bounds in Windows Forms pixels.
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			myPlayer.Clip = new RectangleGeometry(new Rect(0.0, 0.0, bounds.Width, bounds.Height));
			ApplyStretch(Stretch.None);
		}
	}
}
