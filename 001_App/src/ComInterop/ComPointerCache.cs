using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using App.Interop.Lists;
using App.Sizing;
using ShellNative;

namespace ComInterop
{
    /// <summary>
    /// Helper class to cache image list instances per icon size
    /// </summary>
    public static class ComPointerCache
    {
        /// <summary>
        /// Cache for image list instances
        /// </summary>
        private static readonly Dictionary<IconSize, IItemCollection> ImageLists = new Dictionary<IconSize, IItemCollection>();

        /// <summary>
        /// Gets the raw COM IUnknown pointer for the image list of the specified icon size
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static IntPtr GetComPointer(IconSize size)
        {
            // Get the instance from the cache if possible
            if (!ImageLists.TryGetValue(size, out IItemCollection imageList))
            {
                // The first request for a size creates the image list and caches it; later
                // requests reuse that instance, so it stays alive for the life of the process.
                ShellFunctions.GetImageList((int)size, ref ShellFunctions.ShellFolderIid, ref imageList);
                ImageLists.Add(size, imageList);
            }

            // Convert the instance to a raw IUnknown pointer
            return GetIUnknownForImageList(imageList);
        }

        /// <summary>
        /// Gets the IUnknown pointer for an image list to use when P/Invoking.
        /// </summary>
        /// <param name="imageList">Image list instance.</param>
        /// <returns>Pointer to the IUnknown.</returns>
        private static IntPtr GetIUnknownForImageList(IItemCollection imageList)
        {
            // Each call adds a reference to the returned IUnknown, so the caller must balance it
            // with Marshal.Release.
            return Marshal.GetIUnknownForObject(imageList);
        }
    }
}
