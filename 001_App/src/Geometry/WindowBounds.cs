/*
 * Holds a rectangle as a left/top position plus a width and height, all doubles stored exactly as
 * given with no checks; WindowManager fills one from the active window's Left, Top, Width and
 * Height and later centres a new window inside it.
 */
namespace Geometry
{
    public class WindowBounds
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        /// <summary>
        /// Leaves all four values at 0.0, so callers using this form set each property afterwards.
        /// </summary>
        public WindowBounds()
        {
        }

        public WindowBounds(double x, double y, double width, double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
