using System.Collections.Generic;
using System.IO;
using CyneBex.Common.Models;
using SettingsEditing;
using SettingsPanel;
using Xunit;

namespace Tests.Settings
{
	public class SettingsViewModelTests
	{
		[Theory]
		[InlineData(IconLocalType.Local, true, true)]
		[InlineData(IconLocalType.Local, false, false)]
		[InlineData(IconLocalType.Owner, false, true)]
		public void OkAndApplyNeedAnExistingFolderOnlyForLocalIcons(IconLocalType type, bool folderExists, bool valid)
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			if (folderExists)
			{
				Directory.CreateDirectory(folder);
			}
			try
			{
				var viewModel = new SettingsViewModel { IconLocaltype = type, IconLocalPath = folder };
				Assert.Equal(valid, viewModel.HasValidFolder());
			}
			finally
			{
				if (folderExists)
				{
					Directory.Delete(folder);
				}
			}
		}

		[Fact]
		public void CopiedSettingsTakeTheWinEHandlerNumberFromItsWindowsVersion()
		{
			var handler = new ShortcutItem { ContextMenuClsidType = "WinE", OsVersion = "22000" };
			var other = new ShortcutItem { ContextMenuClsidType = "Other", OsVersion = "7" };
			var source = new SettingsModel
			{
				IconLocaltype = IconLocalType.Local,
				IconLocalPath = "icons",
				MenuTitle = "menu",
				MenuOpacity = 0.5,
				AutoStart = true,
				RightMenu = false,
				ShortcutItems = new List<ShortcutItem> { other, handler }
			};
			var target = new SettingsModel();

			SettingsViewModel.CopySettings(target, source);

			Assert.Equal(IconLocalType.Local, target.IconLocaltype);
			Assert.Equal("icons", target.IconLocalPath);
			Assert.Equal("menu", target.MenuTitle);
			Assert.Equal(0.5, target.MenuOpacity);
			Assert.True(target.AutoStart);
			Assert.Same(source.ShortcutItems, target.ShortcutItems);
			Assert.Equal(22000, handler.ContextMenuClsid);
			Assert.Equal(0, other.ContextMenuClsid);
			// Settings that are not in the copied set keep the target's value.
			Assert.True(target.RightMenu);
		}
	}
}
