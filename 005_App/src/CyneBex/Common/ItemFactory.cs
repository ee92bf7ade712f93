using System.IO;
using System.Linq;

namespace CyneBex.Common
{
    /// <summary>
    /// Builds the template tree from the template folder (in the program's data folder, created
    /// when missing): each sub-folder is a template type and the files in it are its templates.
    /// </summary>
    public static class ItemFactory
    {
        private static string folderPath = Directory.CreateDirectory(Path.Combine(AppPaths.DataDirectory, "Templates")).FullName;

        public static string DefaultIconsPath => AppPaths.IconSaveFolder;

        public static string GetFolderPath() => folderPath;

        public static void SetFolderPath(string value) => folderPath = value;

        public static ItemNode CreateRoot()
        {
            var root = new ItemNode();
            root.SetPath(folderPath);
            if (!Directory.Exists(folderPath))
            {
                return root;
            }
            foreach (var folder in Directory.GetDirectories(folderPath).OrderBy(f => f))
            {
                var type = new ItemNode();
                type.SetName(Path.GetFileName(folder));
                type.SetPath(folder);
                foreach (var file in Directory.GetFiles(folder).OrderBy(f => f))
                {
                    var template = new ItemNode();
                    template.SetName(Path.GetFileNameWithoutExtension(file));
                    template.SetPath(file);
                    template.SetTemplatePath(file);
                    type.GetChildren().Add(template);
                }
                root.GetChildren().Add(type);
            }
            return root;
        }

        public static ItemKindFlags ToItemKind(TargetKind kind)
        {
            switch (kind)
            {
                case TargetKind.File:
                    return ItemKindFlags.File;
                case TargetKind.Directory:
                    return ItemKindFlags.Folder;
                case TargetKind.Drive:
                    return ItemKindFlags.Drive;
                case TargetKind.ExplorerBackground:
                    return ItemKindFlags.Background;
                default:
                    return ItemKindFlags.None;
            }
        }
    }
}
