using App.About;

namespace Kv9l6FsSEO2nGfevSsr
{
    public partial class WindowManager
    {
        public static void ShowAbout() => ShowDialog(new AboutWindow());
    }
}
