using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using App.Groups;
using IconShellExtension;
using Model.Named;
using DisplayLabels;
using ShellHandlers2;

namespace Overlays.TextFile
{
    /// <summary>
    /// Icon handler that Explorer asks for the icon of a file whose extension the program styled:
    /// it is handed the file name, then shows the icon that the icon cache holds for it.
    /// </summary>
    [ComVisible(true)]
    [Guid("81867176-2021-1111-0105-3db410ea1999")]
    [Group(CategoryKind.IconHandler)]
    [Export(typeof(INamedItem))]
    [DisplayLabel("TextFileIconHandler")]
    public class TextFileIconHandler : IconExtractor, INamedItem, IPersistFile
    {
        private string fileName;

        public CategoryKind GetOwner() => GroupAttribute.GetCategoryOrNone(GetType());

        public Guid GetIdentifier() => GetType().GUID;

        public string DisplayName => DisplayLabelAttribute.GetDisplayNameOrTypeName(GetType());

        void IPersistFile.GetClassID(out Guid classId)
        {
            classId = GetIdentifier();
        }

        int IPersistFile.IsDirty() => 1;

        void IPersistFile.Load(string file, int mode)
        {
            fileName = file;
            Icon = IconCache.IconProvider.GetIcon(file, 256);
        }

        void IPersistFile.Save(string file, bool remember)
        {
            throw new NotImplementedException();
        }

        void IPersistFile.SaveCompleted(string file)
        {
        }

        void IPersistFile.GetCurFile(out string file)
        {
            file = fileName;
        }
    }
}
