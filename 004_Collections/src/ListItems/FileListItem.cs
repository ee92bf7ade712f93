/*
 * A ListItem subtype that only passes its name to the base constructor.
 */
using System.Runtime.CompilerServices;
using XS3aQF9hXsFMPVqJ7u;
namespace ListItems
{
    public class FileListItem : ListItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileListItem(string name) : base(name)
        {
        }
    }
}
