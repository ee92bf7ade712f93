using System.Windows.Forms;
using ShellDialogs;
using VistaFolderDialogs;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace FileDialogs
{
    /// <summary>
    /// Open-file and folder pickers; each returns null when the user cancels.
    /// </summary>
    public static class FileDialogHelper
    {
        private const string IconFilter = "*.ico;*.png;*.jpg;*.jpeg;*.bmp;*.exe;*.dll";
        private const string ImageFilter = "*.png;*.jpg;*.jpeg;*.bmp;*.ico";

        public static string ShowOpenFileDialog(string initialDirectory, string filter, int filterIndex)
        {
            var dialog = new OpenFileDialog { InitialDirectory = initialDirectory, Filter = filter + "|" + filter, FilterIndex = filterIndex };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        public static string PickFileFilterOne() => ShowOpenFileDialog("", IconFilter, 0);

        public static string OpenImageFile() => ShowOpenFileDialog("", ImageFilter, 0);

        public static string PickImageFile() => OpenImageFile();

        public static string SelectFile() => OpenImageFile();

        public static List<string> PickMultipleFiles(string initialDirectory)
        {
            var dialog = new OpenFileDialog { InitialDirectory = initialDirectory, Multiselect = true };
            return dialog.ShowDialog() == true ? dialog.FileNames.ToList() : null;
        }

        public static string PickFolder(string selectedPath)
        {
            var dialog = new VistaFolderBrowserDialog();
            dialog.SetFileName2(selectedPath);
            return dialog.ShowDialog() == DialogResult.OK ? dialog.GetFileName2() : null;
        }

        public static List<string> PickFilesWithShellDialog(string folderPath)
        {
            var dialog = new VistaOpenFileDialog { Path = folderPath };
            dialog.SetPickFolders(true);
            dialog.SetMultiSelect(true);
            return dialog.ShowDialog() == DialogResult.OK ? dialog.GetFileNames() : null;
        }
    }
}
