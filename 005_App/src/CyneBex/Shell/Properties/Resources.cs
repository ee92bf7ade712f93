using System.Drawing;
using System.Resources;
using CyneBex.Common;

namespace CyneBex.Shell.Properties
{
    /// <summary>
    /// The pictures of the shell extension, embedded in its assembly by file name.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("CyneBex.Shell.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static Icon file => ImageLoader.LoadIcon("file.ico");

        internal static Icon folder => ImageLoader.LoadIcon("folder.ico");
    }
}
