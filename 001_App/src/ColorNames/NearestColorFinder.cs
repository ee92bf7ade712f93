/*
 * Names a color by finding the closest entry in a reference list built from the static Color
 * properties, using straight-line distance in RGB space. The constructor first puts black and
 * white in customColors, then adds each Color-typed property to namedColors unless its name
 * contains "darker" or "lighter" or its value matches a custom color. GetColorName wraps a Color
 * and calls GetNearestName, which returns an exact custom match if there is one. Otherwise it
 * returns the nearest reference name, tagged as darker or lighter when the channel sums differ by
 * more than 30.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ColorModels;

namespace ColorNames;

public class NearestColorFinder
{
    private readonly List<NamedColor> namedColors;

    private readonly List<NamedColor> customColors;

    /// <summary>
    /// sqrt(16581375) is about 4072, above the largest possible RGB distance of about 441.7, so any
    /// real distance is smaller.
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
        black.Name = "black";
        black.SetColor(Color.Black);
        customColors.Add(black);
        NamedColor white = new NamedColor();
        white.Name = "white";
        white.SetColor(Color.White);
        customColors.Add(white);
        // GetValue(null, null) reads static properties; only the Color-typed ones are kept.
        PropertyInfo[] properties = typeof(Color).GetProperties();
        foreach (PropertyInfo propertyInfo in properties)
        {
            if (propertyInfo.PropertyType == typeof(Color))
            {
                Color color = (Color)propertyInfo.GetValue(null, null);
                NamedColor namedColor = new NamedColor();
                namedColor.Name = propertyInfo.Name;
                namedColor.SetColor(color);
                if (!IsShadeName(namedColor.Name) && !ContainsColor(namedColor))
                {
                    namedColors.Add(namedColor);
                }
            }
        }
    }

    public string GetColorName(Color color)
    {
        NamedColor namedColor = new NamedColor();
        namedColor.Name = "";
        namedColor.SetColor(color);
        return GetNearestName(namedColor);
    }

    public string GetNearestName(NamedColor color)
    {
        foreach (NamedColor item in GetCustomColors())
        {
            if (NamedColor.IsSameColor(color, item))
            {
                return item.Name;
            }
        }
        ColorMatch match = FindNearest(color);
        NamedColor nearest = match.Nearest;
        // Signed sum of the nearest color's channels minus the input's; e.g. if each nearest
        // channel is 12 higher, num = 36 > 30, so the result is "-lighter(name)".
        double num = (double)nearest.GetColor().R - (double)color.GetColor().R + ((double)nearest.GetColor().G - (double)color.GetColor().G) + ((double)nearest.GetColor().B - (double)color.GetColor().B);
        if (num < -30.0)
        {
            return string.Format("-{0}({1})", "darker", nearest.Name);
        }
        if (num > 30.0)
        {
            return string.Format("-{0}({1})", "lighter", nearest.Name);
        }
        return nearest.Name;
    }

    private ColorMatch FindNearest(NamedColor color)
    {
        if (namedColors.Count == 0)
        {
            throw new InvalidOperationException("The references color list is empty.");
        }
        // Starting above MaxDistance means the first item always replaces the black placeholder.
        double num = MaxDistance + 1.0;
        NamedColor nearest = new NamedColor();
        nearest.Name = "black";
        nearest.SetColor(Color.Black);
        foreach (NamedColor item in namedColors)
        {
            double num2 = GetDistance(item, color);
            // Strict less-than keeps the earlier item on ties, so the outcome follows reflection
            // order.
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
        // Byte channels promote to int before subtracting, so negative differences square
        // correctly.
        return Math.Sqrt(Square(second.GetColor().R - first.GetColor().R) + Square(second.GetColor().G - first.GetColor().G) + Square(second.GetColor().B - first.GetColor().B));
    }

    public bool ContainsColor(NamedColor color)
    {
        // Checks only customColors, so the constructor drops reflected colors equal to black or
        // white.
        foreach (NamedColor item in GetCustomColors())
        {
            if (NamedColor.IsSameColor(item, color))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsShadeName(string name)
    {
        // Contains here is case-sensitive, so "Darker" would not match.
        if (!name.Contains("darker") && !name.Contains("lighter"))
        {
            return false;
        }
        return true;
    }

    private struct ColorMatch
    {
        public NamedColor Nearest;

        /// <summary>
        /// Filled by FindNearest, but GetNearestName reads only Nearest.
        /// </summary>
        public double Distance;
    }
}
