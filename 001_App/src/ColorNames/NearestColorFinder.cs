using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ColorNames;

public class NearestColorFinder
{
    private readonly List<NamedColor> namedColors;

    private readonly List<NamedColor> customColors;

    /// <summary>
    /// 1.6581375E+07 is 3 * 255^2, so MaxDistance is the RGB distance from black to white, about
    /// 441.67.
    /// </summary>
    private static readonly double MaxDistance = Math.Sqrt(1.6581375E+07);

    public List<NamedColor> GetNamedColors()
    {
        return namedColors;
    }

    public List<NamedColor> GetCustomColors()
    {
        return customColors;
    }

    public NearestColorFinder()
    {
        namedColors = new List<NamedColor>();
        customColors = new List<NamedColor>();
        NamedColor black = new NamedColor();
        black.mCqN8fljV8P("black");
        black.egFN8BhlvOH(Color.Black);
        customColors.Add(black);
        NamedColor white = new NamedColor();
        white.mCqN8fljV8P("white");
        white.egFN8BhlvOH(Color.White);
        customColors.Add(white);
        PropertyInfo[] properties = typeof(Color).GetProperties();
        foreach (PropertyInfo propertyInfo in properties)
        {
            if (propertyInfo.PropertyType == typeof(Color))
            {
                Color color = (Color)propertyInfo.GetValue(null, null);
                NamedColor namedColor = new NamedColor();
                namedColor.mCqN8fljV8P(propertyInfo.Name);
                namedColor.egFN8BhlvOH(color);
                // Skips names containing "darker" or "lighter" so they cannot collide with the
                // shade tags added in GetNearestName, and skips colours already in the custom
                // list.
                if (!IsShadeName(namedColor.lk1N8e5U0En()) && !ContainsColor(namedColor))
                {
                    namedColors.Add(namedColor);
                }
            }
        }
    }

    public string GetColorName(Color color)
    {
        NamedColor namedColor = new NamedColor();
        namedColor.mCqN8fljV8P("");
        namedColor.egFN8BhlvOH(color);
        return GetNearestName(namedColor);
    }

    public string GetNearestName(NamedColor color)
    {
        // Exact black or white returns its custom name before any distance search.
        foreach (NamedColor item in GetCustomColors())
        {
            if (NamedColor.F9KN8MKtbqa(color, item))
            {
                return item.lk1N8e5U0En();
            }
        }
        ColorMatch match = FindNearest(color);
        NamedColor nearest = match.Nearest;
        // Signed sum of channel differences, nearest minus input. Example: input (100,100,100)
        // against nearest (128,128,128) gives 84, which is over 30, so the result is tagged
        // "lighter".
        double num = (double)nearest.QFHN83hq1aM().R - (double)color.QFHN83hq1aM().R + ((double)nearest.QFHN83hq1aM().G - (double)color.QFHN83hq1aM().G) + ((double)nearest.QFHN83hq1aM().B - (double)color.QFHN83hq1aM().B);
        if (num < -30.0)
        {
            return string.Format("-{0}({1})", "darker", nearest.lk1N8e5U0En());
        }
        if (num > 30.0)
        {
            return string.Format("-{0}({1})", "lighter", nearest.lk1N8e5U0En());
        }
        return nearest.lk1N8e5U0En();
    }

    private ColorMatch FindNearest(NamedColor color)
    {
        if (namedColors.Count == 0)
        {
            // Guards against an empty reference list, which would otherwise silently return the
            // black placeholder.
            throw new InvalidOperationException("The references color list is empty.");
        }
        // Starting above the largest possible distance guarantees the first candidate replaces the
        // placeholder.
        double num = MaxDistance + 1.0;
        NamedColor nearest = new NamedColor();
        nearest.mCqN8fljV8P("black");
        nearest.egFN8BhlvOH(Color.Black);
        foreach (NamedColor item in namedColors)
        {
            double num2 = GetDistance(item, color);
            // Strict less-than keeps the earliest of equally near colours, so reflection order
            // decides ties.
            if (num2 < num)
            {
                num = num2;
                nearest = item;
            }
        }
        return new ColorMatch
        {
            Nearest = nearest,
            Distance = num
        };
    }

    private static double Square(double value)
    {
        return value * value;
    }

    private static double GetDistance(NamedColor first, NamedColor second)
    {
        // Euclidean distance in RGB space, ranging from 0 to MaxDistance; alpha is ignored.
        return Math.Sqrt(Square(second.QFHN83hq1aM().R - first.QFHN83hq1aM().R) + Square(second.QFHN83hq1aM().G - first.QFHN83hq1aM().G) + Square(second.QFHN83hq1aM().B - first.QFHN83hq1aM().B));
    }

    public bool ContainsColor(NamedColor color)
    {
        foreach (NamedColor item in GetCustomColors())
        {
            if (NamedColor.F9KN8MKtbqa(item, color))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsShadeName(string name)
    {
        if (!name.Contains("darker") && !name.Contains("lighter"))
        {
            return false;
        }
        return true;
    }

    private struct ColorMatch
    {
        public NamedColor Nearest;

        public double Distance;
    }
}
