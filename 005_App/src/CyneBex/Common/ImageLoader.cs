using System.Drawing;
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
            var assembly = typeof(ImageLoader).Assembly;
            var resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(name));
            if (resource == null)
            {
                return null;
            }
            using (var stream = assembly.GetManifestResourceStream(resource))
            {
                return new Bitmap(stream);
            }
        }
    }
}
