using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.InteropServices;
using App.Groups;
using App.Interop.Advise;
using Bootstrap;
using ComRegistration;
using Model.Named;
using OverlayIconLibrary;
using DisplayLabels;
using ShellHandlers2;

namespace Overlays.Core
{
    /// <summary>
    /// Base of the icon overlay handlers (IShellIconOverlayIdentifier): each one shows the overlay of
    /// one overlay number on the paths whose overlay record has that number. regasm, and
    /// HandlerRegistry through it, runs the register functions, which write the handler's
    /// ShellIconOverlayIdentifiers key.
    /// </summary>
    [Group(CategoryKind.IconOverlayHandler)]
    [InheritedExport(typeof(INamedItem))]
    public abstract class OverlayHandlerBase : INamedItem, IDataAdviseHost
    {
        public abstract IconId ReadIconState();

        public CategoryKind GetOwner() => GroupAttribute.GetCategoryOrNone(GetType());

        public Guid GetIdentifier() => GetType().GUID;

        public string DisplayName => DisplayLabelAttribute.GetDisplayNameOrTypeName(GetType());

        [ComRegisterFunction]
        internal static void Register(Type type)
        {
            ComRegistrar.RegisterOverlayIdentifier(type.GUID, DisplayLabelAttribute.GetDisplayNameOrTypeName(type), Bootstrapper.ProcessorArchitecture);
        }

        [ComUnregisterFunction]
        internal static void Unregister(Type type)
        {
            ComRegistrar.UnregisterOverlayIdentifier(DisplayLabelAttribute.GetDisplayNameOrTypeName(type), Bootstrapper.ProcessorArchitecture);
        }

        /// <summary>
        /// IsMemberOf: S_OK when the path's overlay record names this handler's number, else S_FALSE.
        /// </summary>
        int IDataAdviseHost.Register(string path, ParseOptions attributes)
        {
            return AppIcons.GetIconId(path) == ReadIconState() ? 0 : 1;
        }

        /// <summary>
        /// GetOverlayInfo, which Explorer asks once as it loads the handler: the library icon of the
        /// number is written as an .ico to the cache folder, and Explorer reads it from there.
        /// </summary>
        int IDataAdviseHost.Enumerate(IntPtr iconFile, int maxChars, out int iconIndex, out EnumOutput flags)
        {
            string file = Path.Combine(AppPaths.IconCacheDirectory, "Overlay" + (int)ReadIconState() + ".ico");
            using (var stream = File.Create(file))
            {
                AppIcons.GetIcon(ReadIconState()).Save(stream);
            }
            Interop.NativeMethods.WriteUnicodeString(file, iconFile, (uint)maxChars * 2);
            iconIndex = 0;
            flags = EnumOutput.IconFile;
            return 0;
        }

        /// <summary>
        /// GetPriority: every overlay of the program has the highest priority.
        /// </summary>
        int IDataAdviseHost.Count(out int priority)
        {
            priority = 0;
            return 0;
        }
    }
}
