/*
 * Pairs a name with a System.Drawing.Color, starting as white. Equals and GetHashCode look only at
 * the name, so two entries with the same name are equal even when their colors differ. IsSameColor
 * compares colors instead.
 */
using System.Drawing;
using Sys = global::System;
using Runtime = global::System.Runtime;
using System.Reflection;
using ColorModels;
using ColorBaseModels;

namespace ColorModels;

public class NamedColor : ColorBase
{
	private string name;

	private Color color;

	public string Name
	{
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		get
		{
			return name;
		}
		[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		set
		{
			name = value;
		}
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[Runtime.CompilerServices.SpecialName]
	public Color GetColor()
	{
		return color;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[Runtime.CompilerServices.SpecialName]
	public void SetColor(Color a)
	{
		color = a;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override int GetHashCode()
	{
		// The prefix is NamedColor's own full type name even when the method is called on a
		// subclass, so the hash depends only on Name, which keeps it in line with Equals; a null
		// Name concatenates as empty text.
		return (MethodBase.GetCurrentMethod().DeclaringType.FullName + "_color_" + Name).GetHashCode();
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public override bool Equals(object a)
	{
		NamedColor b = a as NamedColor;
		if (b != null)
		{
			return b.Name == Name;
		}
		return false;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static bool IsSameColor(NamedColor a, NamedColor b)
	{
		// Both null, or the same reference, counts as the same; exactly one null gives false.
		bool result = ReferenceEquals(a, b) || (a == null && b == null);
		if (!result && a != null && b != null)
		{
			// Name and alpha are ignored: Color.FromArgb(0, 255, 0, 0) and Color.FromArgb(255,
			// 255, 0, 0) compare as the same.
			result = a.GetColor().R == b.GetColor().R && a.GetColor().G == b.GetColor().G && a.GetColor().B == b.GetColor().B;
		}
		return result;
	}

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public NamedColor()
	{
		color = Color.White;
	}
}
