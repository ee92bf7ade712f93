using System.Drawing;

namespace CyneBex.Icons
{
    /// <summary>
    /// A picture with no source icon: empty and transparent until something is drawn into it.
    /// </summary>
    public class WithoutIconImage : IconImage
    {
        public WithoutIconImage(BasicSize size) : base(new Bitmap((int)size, (int)size))
        {
        }

        public WithoutIconImage(string name) : base(null)
        {
        }
    }
}
