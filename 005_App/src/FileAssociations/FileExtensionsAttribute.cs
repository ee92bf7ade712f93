/*
 * Attribute that ties a shell item kind to a list of file extensions, passing both unchanged to
 * the AssociationAttribute base.
 */
using App.Shell.Kinds;
using AssociationSupport;
using System.Runtime.CompilerServices;

namespace FileAssociations
{
    class FileExtensionsAttribute : AssociationAttribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileExtensionsAttribute(ShellItemKind knowLocation, params string [] associations)
            : base(knowLocation, associations)
        { }
    }
}
