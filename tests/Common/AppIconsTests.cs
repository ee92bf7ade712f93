using System.Drawing;
using System.IO;
using System.Linq;
using IconStorage;
using OverlayIconLibrary;
using Xunit;

namespace Tests.Common
{
	public class AppIconsTests
	{
		[Fact]
		public void FirstStartCopiesTheBuiltInThemeAndSavedIconReadsBackUntilRemoved()
		{
			File.Delete(AppIcons.DataFilePath);
			AppIcons.LoadLibrary();

			Bitmap bitmap = new Bitmap(32, 32);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.Red);
			}
			AppIcons.SetIcon((IconId)3, Icon.FromHandle(bitmap.GetHicon()));

			Icon icon = AppIcons.GetIcon((IconId)3);
			Assert.NotNull(icon);
			Assert.Equal(Color.Red.ToArgb(), icon.ToBitmap().GetPixel(16, 16).ToArgb());

			AppIcons.RemoveIcon((IconId)3);
			IconLibrary library = new IconLibrary();
			library.LoadFromFile(AppIcons.DataFilePath);
			Assert.DoesNotContain(library, item => item.GetName() == AppIcons.GetIconName((IconId)3));

			// A lookup that misses the user's library does not stop later ones from reading it.
			AppIcons.GetIcon((IconId)3);
			AppIcons.SetIcon((IconId)3, Icon.FromHandle(bitmap.GetHicon()));
			Assert.Equal(Color.Red.ToArgb(), AppIcons.GetIcon((IconId)3).ToBitmap().GetPixel(16, 16).ToArgb());
		}

		[Fact]
		public void IconNeverSetIsTheBuiltInBlankPlaceholder()
		{
			File.Delete(AppIcons.DataFilePath);
			AppIcons.LoadLibrary();

			Icon icon = AppIcons.GetIcon((IconId)7);
			Assert.NotNull(icon);
			Assert.Equal(16, icon.Width);
			Assert.Equal(0, icon.ToBitmap().GetPixel(8, 8).A);
		}

		[Theory]
		[InlineData(new int[0], 1)]
		[InlineData(new[] { 1, 2, 4 }, 3)]
		[InlineData(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }, 0)]
		public void UnusedIdIsTheLowestFree(int[] used, int expected)
		{
			Assert.Equal((IconId)expected, AppIcons.FindUnusedId(used.Select(id => (IconId)id)));
		}
	}
}
