using App.About;

namespace WindowManagement
{
    public partial class WindowManager
    {
        public static void ShowAbout() => ShowDialog(new AboutWindow());
    }
}
