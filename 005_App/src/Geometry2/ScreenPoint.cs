/*
 * Integer screen point with a containment test against a rectangle.
 */
namespace Geometry2
{
    public struct ScreenPoint
    {
        public int X;
        public int Y;
        internal bool IsInside(RectStructs.AttachOption bounds)
        {
            // Edges count as inside: X equal to Left or Right passes.
            if ((bounds.Left > X) || (X > bounds.Right) ||
                (bounds.Top > Y) || (Y > bounds.Bottom))
                return false;
            return true;
        }
    }
}
