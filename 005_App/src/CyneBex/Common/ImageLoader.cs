using System.Drawing;
using System.IO;
using System.Linq;

namespace CyneBex.Common
{
    /// <summary>
    /// Loads a picture embedded in this assembly by its file name; null when there is none.
    /// </summary>
    public static class ImageLoader
    {
        public static Bitmap Load(string name)
        {
            using (var stream = Open(name))
            {
                return stream == null ? null : new Bitmap(stream);
            }
        }

        public static Icon LoadIcon(string name)
        {
            using (var stream = Open(name))
            {
                return stream == null ? null : new Icon(stream);
            }
        }

        private static Stream Open(string name)
        {
            var assembly = typeof(ImageLoader).Assembly;
            var resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(name));
            return resource == null ? null : assembly.GetManifestResourceStream(resource);
        }
    }
}
