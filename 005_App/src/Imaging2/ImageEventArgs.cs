/*
 * Carries image event data: the width, height, color depth and render-quality format passed to the
 * internal constructor, plus a native handle, a bitmap and a caption that are filled in
 * afterwards. Only code in the same assembly can create an instance. Width, height and color depth
 * have no setters, so they keep their constructor values for the object's lifetime. The format,
 * handle and image can be replaced by any caller through their setters, and the caption only by
 * code inside the assembly.
 */
namespace Imaging2
{
    public class ImageEventArgs : System.EventArgs
    {
        /// <summary>
        /// The native handle is left at its default of zero by the constructor and changes only
        /// through SetHandle or a direct write from code in the same assembly.
        /// </summary>
        internal nint Handle;
        /// <summary>
        /// The constructor sets this to null, so readers of GetImage must handle a missing bitmap
        /// until SetImage assigns one.
        /// </summary>
        internal System.Drawing.Bitmap Image;
        /// <summary>
        /// The caption starts as an empty string rather than null, and only code in the same
        /// assembly can read or write it through GetCaption and SetCaption.
        /// </summary>
        private string caption;
        private int width;
        private int height;
        private int colorDepth;
        /// <summary>
        /// Unlike the three dimensions, the format can change after construction through SetFormat.
        /// </summary>
        private Interop.Rendering2.RenderQuality format;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public nint GetHandle() { return Handle; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetHandle(nint value) { Handle = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public System.Drawing.Bitmap GetImage() { return Image; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetImage(System.Drawing.Bitmap value) { Image = value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal string GetCaption() { return caption; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        internal void SetCaption(string value) { caption = value; }
        public int Width {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return width; }
        }
        public int Height {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return height; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public int GetColorDepth() { return colorDepth; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public Interop.Rendering2.RenderQuality GetFormat() { return format; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public void SetFormat(Interop.Rendering2.RenderQuality value) { format = value; }
        /// <summary>
        /// Stores the four values without range checks, so a zero or negative width, height or
        /// depth is kept as given. The caption and image are set explicitly, so a new instance has
        /// an empty caption and no bitmap.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ImageEventArgs(int width, int height, int colorDepth, Interop.Rendering2.RenderQuality format)
        {
            this.width = width;
            this.height = height;
            this.colorDepth = colorDepth;
            this.format = format;
            caption = string.Empty;
            Image = null;
        }
    }
}
