/*
 * Maps a set of rectangles, such as monitor bounds in virtual-screen coordinates, into a panel
 * while keeping their relative positions and proportions. BuildLayout computes the bounding union,
 * one uniform scale that fits it inside the panel, and a shift by the smallest X and Y. It returns
 * these in a LayoutResult together with the scaled and source rectangles. PackRectangles and
 * ComputeLayoutRects are thin wrappers that convert System.Drawing rectangles to WPF Rect and
 * return only the scaled list. RunLayoutDemo sends two monitors, one placed left of and above the
 * origin, through that path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Layout;

namespace LayoutDemo
{
    public class RectangleLayoutHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunLayoutDemo()
        {
            Rectangle asus = new Rectangle()
            {
                X = 0,
                Y = 0,
                Width = 1920,
                Height = 1080
            };

            Rectangle gateway = new System.Drawing.Rectangle()
            {
                X = -1680,
                Y = -195,
                Width = 1680,
                Height = 1050
            };
            // The second monitor spans X −1680 to 0 and Y −195 to 855, so the union of the pair is
            // 3600×1275 starting at (−1680, −195).
            var monitors = new List<Rectangle>() { asus, gateway };

            Rectangle panel = new Rectangle()
            {
                X = 0,
                Y = 0,
                Height = 280,
                Width = 500,
            };


            PackRectangles(panel, monitors);


            var union = Rect.Union(ToWpfRect(asus), ToWpfRect(gateway));

            // An int width divided by a double width is computed in double: min(500/3600,
            // 280/1275) = min(0.139, 0.220) = 0.139, so width is the limiting side here.
            var xScale = Math.Min(panel.Width / union.Width, panel.Height / union.Height);
            var xShift = union.Width;
            var yShift = union.Height;


            // Sorting and taking the first element yields the smallest coordinate, which is −1680
            // for X and −195 for Y in this demo.
            int min_x_px = monitors.OrderBy(p => p.X).ToArray()[0].X;
            int min_y_px = monitors.OrderBy(p => p.Y).ToArray()[0].Y;

            foreach (var monitor in monitors)
            {
                int w = monitor.Width;
                int h = monitor.Height;
                int x = monitor.X;
                var w_scaled = Math.Abs(min_x_px * xScale);
                int y = monitor.Y;
                var h_scaled = Math.Abs(min_y_px * xScale);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Rect> PackRectangles(Rectangle panel, List<System.Drawing.Rectangle> monitors)
        {
            var list = new List<Rect>();
            // Monitors are converted in list order, so each output rectangle keeps its input
            // index.
            foreach (var item in monitors)
            {
                list.Add(ToWpfRect(item));
            }

            return ComputeLayoutRects(ToWpfRect(panel), list);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LayoutResult BuildLayout(Rect panel, List<Rect> wnds)
        {
            // wnds must hold at least one rectangle, because an empty list makes wnds[0] throw.
            Rect union = wnds[0];
            for (int j = 1; j < wnds.Count; j++)
            {
                union = Rect.Union(union, wnds[j]);
            }

            // Using the smaller ratio for both axes keeps aspect ratios and makes the union fit
            // the panel in both directions.
            var xScale = Math.Min(panel.Width / union.Width, panel.Height / union.Height);

            double min_x_px = wnds.OrderBy(p => p.X).ToArray()[0].X;
            double min_y_px = wnds.OrderBy(p => p.Y).ToArray()[0].Y;

            var listAdjusted = new List<Rect>();

            foreach (var o in wnds)
            {
                var w_scaled = o.Width * xScale;
                var h_scaled = o.Height * xScale;
                // With a negative minimum, adding its scaled absolute value moves the leftmost or
                // topmost rectangle to the panel's edge. In the demo, gateway x = −1680·0.139 +
                // 233.3 = 0, asus x = 0 + 233.3, and asus y = 0 + 27.1.
                var x_scaled = o.X * xScale + Math.Abs(min_x_px * xScale) + panel.X;
                var y_scaled = o.Y * xScale + Math.Abs(min_y_px * xScale) + panel.Y;


                listAdjusted.Add(new Rect()
                {
                    X = x_scaled,
                    Y = y_scaled,
                    Width = w_scaled,
                    Height = h_scaled
                });

            }
            LayoutResult result = new LayoutResult();
            result.SetScale(xScale);
            result.SetLayoutRects(listAdjusted);
            // The result stores the caller's wnds list object itself, so later changes to that
            // list show up through GetSourceRects.
            result.SetSourceRects(wnds);
            result.SetBounds(union);

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Rect> ComputeLayoutRects(Rect panel, List<Rect> wnds)
        {

            return BuildLayout(panel, wnds).GetLayoutRects();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rect ToWpfRect(Rectangle rect)
        {
            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle ToDrawingRectangle(Rect rect)
        {
            // The int casts truncate toward zero, so 233.3 becomes 233 and −0.5 becomes 0.
            return new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }
    }

}

namespace Layout
{
    /// <summary>
    /// Holds the outputs of one BuildLayout call, which sets all four fields; until the setters
    /// run, the lists are null and the scale is 0.
    /// </summary>
    public class LayoutResult
    {
        private double scale;
        private Rect bounds;
        private List<Rect> sourceRects;
        private List<Rect> layoutRects;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetScale()
        {
            return scale;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetScale(double value)
        {
            scale = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rect GetBounds()
        {
            return bounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBounds(Rect value)
        {
            bounds = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Rect> GetSourceRects()
        {
            return sourceRects;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSourceRects(List<Rect> value)
        {
            sourceRects = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Rect> GetLayoutRects()
        {
            return layoutRects;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLayoutRects(List<Rect> value)
        {
            layoutRects = value;
        }
    }
}
