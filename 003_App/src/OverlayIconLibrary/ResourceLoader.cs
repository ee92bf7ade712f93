using System.Drawing;
using System.IO;
using System.Reflection;

namespace OverlayIconLibrary
{
    /// <summary>
    /// Embedded resources of the program: the bytes, or an icon; null when the program holds none by that name.
    /// </summary>
    public static class ResourceLoader
    {
        public static T Load<T>(string name) where T : class
        {
            using (Stream stream = (Assembly.GetEntryAssembly() ?? typeof(ResourceLoader).Assembly).GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    return null;
                }
                if (typeof(T) == typeof(Icon))
                {
                    return new Icon(stream) as T;
                }
                MemoryStream memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray() as T;
            }
        }
    }
}
