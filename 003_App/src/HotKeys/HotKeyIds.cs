/*
 * Exposes two hotkey identifier strings, each looked up once from LookupStrings and read-only
 * afterwards.
 */
using System.Windows;
using System.Windows.Controls;

namespace HotKeys
{
	public class HotKeyIds {
		private static readonly string changeStyleId;
		private static readonly string iconOverlayId;
		public static string HotKeyIdChangeStyle {
			get {
				return changeStyleId;
			}
		}
		public static string HotKeyIdIconOverlay {
			get {
				return iconOverlayId;
			}
		}
		public HotKeyIds() {
		}
		/// <summary>
		/// This runs before either property is first read, so callers never see these values
		/// unassigned.
		/// </summary>
		static HotKeyIds() {
			changeStyleId = LookupStrings.Get(42350);
			iconOverlayId = LookupStrings.Get(42654);
		}
	}
}
