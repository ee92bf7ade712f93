/*
 * Supplies icon handles and display-name flags to a shell host through two interfaces whose
 * members share the same private implementations. The Icon property must be set first. ExtractCore
 * splits the packed size argument into a large and a small dimension and re-renders the stored
 * icon at each size. It then returns copied handles. UseLargeIcons only affects the flags reported
 * by GetDisplayName.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Interop.Win32Macros;
using Logging;

namespace IconShellExtension

{

	public class IconExtractor : IFolderNames, IItemResolver

	{

		private bool _useLargeIcons;



		private Icon _icon;

		[DllImport("user32.dll")]
		private static extern IntPtr CopyIcon(IntPtr hIcon);



		int IFolderNames.GetDisplayName(CommandContext context, StringBuilder buffer, int bufferSize, out int index, out ResultFlags flags)

		{

			return GetDisplayNameCore(context, out index, out flags);
		}



		int IItemResolver.GetDisplayName(CommandContext context, StringBuilder buffer, int bufferSize, out int index, out ResultFlags flags)

		{

			return GetDisplayNameCore(context, out index, out flags);
		}



		private int GetDisplayNameCore(CommandContext context, out int index, out ResultFlags flags)

		{

			flags = ResultFlags.NotFilename;

			if (UseLargeIcons())

			{

				// With large icons enabled the host is told not to cache the result.
				flags |= ResultFlags.DontCache;

			}

			// No icon index is supplied and 0 signals success; the buffer is left untouched.
			index = 0;

			return 0;
		}



		int IFolderNames.ParseName(string file, uint index, out IntPtr largeIcon, out IntPtr smallIcon, uint iconSize)

		{

			return ExtractCore(out largeIcon, out smallIcon, iconSize);
		}



		int IItemResolver.ParseName(string file, uint index, out IntPtr largeIcon, out IntPtr smallIcon, uint iconSize)

		{

			return ExtractCore(out largeIcon, out smallIcon, iconSize);
		}



		private int ExtractCore(out IntPtr largeIcon, out IntPtr smallIcon, uint iconSize)

		{

			// The size argument packs two sizes: high word small, low word large, so 0x00100020
			// gives small 16 and large 32.
			uint smallSize = (uint)Macros.HighWord((int)iconSize);

			uint largeSize = (uint)Macros.LowWord((int)iconSize);

			// Zeroed first so any handle not produced before an exception is returned as
			// IntPtr.Zero.
			largeIcon = IntPtr.Zero;

			smallIcon = IntPtr.Zero;

			try

			{

				// Handles are copies independent of the Icon objects, so they stay valid
				// after return.
				using Icon large = CreateIcon(largeSize);

				largeIcon = CopyIcon(large.Handle);

				using Icon small = CreateIcon(smallSize);

				smallIcon = CopyIcon(small.Handle);

			}

			catch (Exception ex)

			{

				Logger.Error(string.Format("Failed to create icon from HICON (large:{0}x{0}, small:{1}x{1}).", smallSize, largeSize), ex);

				return -2147467259;

			}

			return 0;
		}



		private Icon CreateIcon(uint size)

		{

			return ResizeIcon(new Size((int)size, (int)size));

		}



		protected Icon ResizeIcon(Size size)

		{

			using MemoryStream memoryStream = new MemoryStream();

			// Throws if Icon was never set; ExtractCore catches this and returns its failure code.
			Icon.Save(memoryStream);

			// Save leaves the stream at its end, and the Icon constructor reads from the current
			// position, so it must be rewound.
			memoryStream.Position = 0L;

			// Picks the image in the icon data closest to the requested size.
			return new Icon(memoryStream, size);

		}



		public bool UseLargeIcons()

		{

			return _useLargeIcons;

		}



		public void SetUseLargeIcons(bool value)

		{

			_useLargeIcons = value;

		}



		public Icon Icon

		{

			get

			{

				return _icon;

			}

			set

			{

				_icon = value;

			}

		}

	}

}
