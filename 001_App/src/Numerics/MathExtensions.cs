/*
 * Exposes System.Math, plus a few hand-written roundings, range tests and number sequences, as
 * extension methods on the built-in numeric types. Most names carry the type, as in MaxInt or
 * ClampDouble, while Round and To are overloads. Every method is marked NoInlining, so the JIT
 * keeps each one as a real call instead of folding its body into the caller. The methods hold no
 * state and share none. The only calls between them are the CeilingToWhole and FloorToWhole
 * families, which pass a step of one to their CeilingToMultiple and FloorToMultiple counterparts;
 * the To overloads return lazy sequences built with yield, so their loops run only as the caller
 * enumerates.
 */
using System;
using System.Collections.Generic;

namespace Numerics
{

  /// <summary>
  /// Static class, so each method can be called on its first argument as an extension: 5.MaxInt(9)
  /// returns 9 and 2.5.FloorDouble() returns 2.
  /// </summary>
  public static class MathExtensions
  {
    /// <summary>
    /// Math.Ceiling gives the least whole number not below a, so 2.1m gives 3 and -2.1m gives -2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal CeilingDecimal (this decimal a)
    {
      return Math.Ceiling (a);
    }

    /// <summary>
    /// Same rule for double; NaN and both infinities come back unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double CeilingDouble (this double a)
    {
      return Math.Ceiling (a);
    }

    /// <summary>
    /// Math.Floor gives the greatest whole number not above a, so -2.1m gives -3, unlike
    /// TruncateDecimal, which gives -2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal FloorDecimal (this decimal a)
    {
      return Math.Floor (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double FloorDouble (this double a)
    {
      return Math.Floor (a);
    }

    /// <summary>
    /// Each Max and Min overload picks the Math overload of its own type, so the result keeps the
    /// input type and nothing is widened; when both arguments are equal that shared value is
    /// returned.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte MaxByte (this byte a, byte b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal MaxDecimal (this decimal a, decimal b)
    {
      return Math.Max (a, b);
    }

    /// <summary>
    /// For double, Math.Max returns NaN when either argument is NaN, so a NaN input is passed on
    /// rather than dropped in favour of the other value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double MaxDouble (this double a, double b)
    {
      return Math.Max (a, b);
    }

    /// <summary>
    /// Same NaN rule as the double version: a NaN in either argument gives NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float MaxFloat (this float a, float b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short MaxShort (this short a, short b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int MaxInt (this int a, int b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long MaxLong (this long a, long b)
    {
      return Math.Max (a, b);
    }

    /// <summary>
    /// CLSCompliant(false) flags members whose signatures use sbyte, ushort, uint or ulong, which
    /// the Common Language Specification leaves out; the flag recurs on each such member below.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public sbyte MaxSByte (this sbyte a, sbyte b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public ushort MaxUShort (this ushort a, ushort b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public uint MaxUInt (this uint a, uint b)
    {
      return Math.Max (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public ulong MaxULong (this ulong a, ulong b)
    {
      return Math.Max (a, b);
    }

    /// <summary>
    /// Mirrors MaxByte with the smaller value: 3.MinByte(200) returns 3.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte MinByte (this byte a, byte b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal MinDecimal (this decimal a, decimal b)
    {
      return Math.Min (a, b);
    }

    /// <summary>
    /// Math.Min returns NaN if either argument is NaN, in the same way as MaxDouble.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double MinDouble (this double a, double b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float MinFloat (this float a, float b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short MinShort (this short a, short b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int MinInt (this int a, int b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long MinLong (this long a, long b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public sbyte MinSByte (this sbyte a, sbyte b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public ushort MinUShort (this ushort a, ushort b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public uint MinUInt (this uint a, uint b)
    {
      return Math.Min (a, b);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public ulong MinULong (this ulong a, ulong b)
    {
      return Math.Min (a, b);
    }

    /// <summary>
    /// Clamps a into the range spanned by b and c, given in either order. With b &lt; c it raises a
    /// to b and then caps it at c: a=15, b=2, c=10 gives Max(15,2)=15, then Min(15,10)=10. With b
    /// &gt;= c the two steps swap roles: a=0, b=10, c=2 gives Min(0,10)=0, then Max(0,2)=2. When b
    /// equals c the result is b for any a.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte ClampByte (this byte a, byte b, byte c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    /// <summary>
    /// Same order-insensitive clamp as ClampByte: 1.5m with bounds 2m and 1m yields 1.5, because
    /// Min(1.5,2)=1.5 and then Max(1.5,1)=1.5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal ClampDecimal (this decimal a, decimal b, decimal c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    /// <summary>
    /// A NaN in any of the three arguments yields NaN. A NaN b or c makes b &lt; c false, so the
    /// second branch runs, and Math.Min or Math.Max then carries the NaN through; a NaN a
    /// propagates through both steps in either branch.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double ClampDouble (this double a, double b, double c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    /// <summary>
    /// Same as ClampDouble, including the NaN result, for float.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float ClampFloat (this float a, float b, float c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short ClampShort (this short a, short b, short c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    /// <summary>
    /// Integer clamps cannot produce out-of-range values, since the result is always one of a, b or
    /// c: 50.ClampInt(0, 10) gives 10 and (-5).ClampInt(10, 0) gives 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int ClampInt (this int a, int b, int c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long ClampLong (this long a, long b, long c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public sbyte ClampSByte (this sbyte a, sbyte b, sbyte c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public ushort ClampUShort (this ushort a, ushort b, ushort c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public uint ClampUInt (this uint a, uint b, uint c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public ulong ClampULong (this ulong a, ulong b, ulong c)
    {
      if (b < c)
        return Math.Min (Math.Max (a, b), c);
      else
        return Math.Max (Math.Min (a, b), c);
    }

    /// <summary>
    /// Math.Round without a mode sends midpoints to the nearest even whole number, so 2.5m gives 2
    /// and 3.5m gives 4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal Round (this decimal value)
    {
      return Math.Round (value);
    }

    /// <summary>
    /// Same ties-to-even rule for double: 0.5 gives 0 and 1.5 gives 2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double Round (this double value)
    {
      return Math.Round (value);
    }

    /// <summary>
    /// decimals sets how many fractional digits remain, with midpoints going to the even digit:
    /// 1.235m with 2 gives 1.24, while 1.245m gives 1.24. Math.Round throws
    /// ArgumentOutOfRangeException when decimals is below 0 or above 28.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal Round (this decimal value, int decimals)
    {
      return Math.Round (value, decimals);
    }

    /// <summary>
    /// The mode picks midpoint handling: with MidpointRounding.AwayFromZero, 2.5m gives 3 and -2.5m
    /// gives -3.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal Round (this decimal value, MidpointRounding mode)
    {
      return Math.Round (value, mode);
    }

    /// <summary>
    /// For double, Math.Round throws ArgumentOutOfRangeException when digits is below 0 or above
    /// 15.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double Round (this double value, int digits)
    {
      return Math.Round (value, digits);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double Round (this double value, MidpointRounding mode)
    {
      return Math.Round (value, mode);
    }

    /// <summary>
    /// Combines a digit count with a midpoint mode: 1.245m with 2 and AwayFromZero gives 1.25.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal Round (this decimal value, int decimals, MidpointRounding mode)
    {
      return Math.Round (value, decimals, mode);
    }

    /// <summary>
    /// Same as the decimal version, with the 0 to 15 digit limit of the double overload.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double Round (this double value, int digits, MidpointRounding mode)
    {
      return Math.Round (value, digits, mode);
    }

    /// <summary>
    /// Rounds a up to a multiple of b. C# % gives a remainder with the sign of a, so the code
    /// branches on the sign of a. A zero b makes the decimal remainder throw DivideByZeroException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal CeilingToMultipleDecimal (this decimal a, decimal b)
    {
      var rest = a % b;
      // A zero remainder means a is already a multiple and comes back unchanged; this also covers
      // a = 0.
      if (rest == 0m)
        return a;
      else if (a >= 0)
        return a + (b - rest);
      else
        return a - rest;
    }

    /// <summary>
    /// Same branches as the decimal version. A zero b gives a NaN remainder, which fails the zero
    /// test and carries NaN into the result instead of throwing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double CeilingToMultipleDouble (this double a, double b)
    {
      var rest = a % b;
      if (rest == 0.0)
        return a;
      else if (a >= 0)
        return a + (b - rest);
      else
        return a - rest;
    }

    /// <summary>
    /// Float version of the same rule, with the same NaN result for a zero b.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float CeilingToMultipleFloat (this float a, float b)
    {
      var rest = a % b;
      if (rest == 0f)
        return a;
      else if (a >= 0)
        return a + (b - rest);
      else
        return a - rest;
    }

    /// <summary>
    /// Integer version of the same rule; a zero b throws DivideByZeroException at the remainder.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long CeilingToMultipleLong (this long a, long b)
    {
      var rest = a % b;
      if (rest == 0)
        return a;
      else if (a >= 0)
        return a + (b - rest);
      else
        return a - rest;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int CeilingToMultipleInt (this int a, int b)
    {
      var rest = a % b;
      if (rest == 0)
        return a;
      else if (a >= 0)
        return a + (b - rest);
      else
        return a - rest;
    }

    /// <summary>
    /// The short operands are promoted to int, so the whole conditional is computed in int and
    /// narrowed by the cast. The branches match the long version: a=-7, b=3 gives -6.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short CeilingToMultipleShort (this short a, short b)
    {
      var rest = a % b;
      return (short)((rest == 0) ? a : (a >= 0) ? a + (b - rest) : a - rest);
    }

    /// <summary>
    /// A byte is never negative, so only the round-up branch is kept: a=10, b=4 gives rest 2 and 10
    /// + 2 = 12. The sum is formed in int, hence the cast back to byte.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte CeilingToMultipleByte (this byte a, byte b)
    {
      var rest = a % b;
      return (byte)((rest == 0) ? a : a + (b - rest));
    }

    /// <summary>
    /// Passes a step of 1, so any fraction goes up: 2.25m gives rest 0.25 and 2.25 + 0.75 = 3,
    /// while -2.25m gives -2.25 - (-0.25) = -2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal CeilingToWholeDecimal (this decimal a)
    {
      return a.CeilingToMultipleDecimal (1m);
    }

    /// <summary>
    /// Double version: 2.25 gives 3 and -2.25 gives -2, as traced for the decimal version.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double CeilingToWholeDouble (this double a)
    {
      return a.CeilingToMultipleDouble (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float CeilingToWholeFloat (this float a)
    {
      return a.CeilingToMultipleFloat (1f);
    }

    /// <summary>
    /// Every integer is a multiple of 1, so the remainder is 0 and a comes back unchanged. The same
    /// holds for the int, short and byte versions below.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long CeilingToWholeLong (this long a)
    {
      return a.CeilingToMultipleLong (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int CeilingToWholeInt (this int a)
    {
      return a.CeilingToMultipleInt (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short CeilingToWholeShort (this short a)
    {
      return a.CeilingToMultipleShort (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte CeilingToWholeByte (this byte a)
    {
      return a.CeilingToMultipleByte (1);
    }

    /// <summary>
    /// Rounds a down to a multiple of b, using the same sign-of-a remainder as
    /// CeilingToMultipleDecimal.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal FloorToMultipleDecimal (this decimal a, decimal b)
    {
      var rest = a % b;
      // 0 % b is 0, so a = 0 returns here and never reaches the sign test below.
      if (rest == 0m)
        return a;
      else if (a > 0)
        return a - rest;
      else
        return a - (b + rest);
    }

    /// <summary>
    /// Same branches for double: -2.5 with b 1 gives rest -0.5 and -2.5 - 0.5 = -3.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double FloorToMultipleDouble (this double a, double b)
    {
      var rest = a % b;
      if (rest == 0.0)
        return a;
      else if (a > 0)
        return a - rest;
      else
        return a - (b + rest);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float FloorToMultipleFloat (this float a, float b)
    {
      var rest = a % b;
      if (rest == 0f)
        return a;
      else if (a > 0)
        return a - rest;
      else
        return a - (b + rest);
    }

    /// <summary>
    /// Integer version; a zero b throws DivideByZeroException at the remainder.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long FloorToMultipleLong (this long a, long b)
    {
      var rest = a % b;
      if (rest == 0)
        return a;
      else if (a > 0)
        return a - rest;
      else
        return a - (b + rest);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int FloorToMultipleInt (this int a, int b)
    {
      var rest = a % b;
      if (rest == 0)
        return a;
      else if (a > 0)
        return a - rest;
      else
        return a - (b + rest);
    }

    /// <summary>
    /// Computed in int after promotion and then narrowed: a=-7, b=3 gives -9, as in the long
    /// version.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short FloorToMultipleShort (this short a, short b)
    {
      var rest = a % b;
      return (short)((rest == 0) ? a : (a > 0) ? a - rest : a - (b + rest));
    }

    /// <summary>
    /// A byte is never negative, so dropping the remainder always lands on the multiple at or below
    /// a: a=10, b=4 gives 8. The result stays between 0 and a, so the cast back to byte does not
    /// change it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte FloorToMultipleByte (this byte a, byte b)
    {
      var rest = a % b;
      return (byte)(a - rest);
    }

    /// <summary>
    /// Passes a step of 1: 2.75m gives 2, and -2.25m gives rest -0.25 and -2.25 - 0.75 = -3.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal FloorToWholeDecimal (this decimal a)
    {
      return a.FloorToMultipleDecimal (1m);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double FloorToWholeDouble (this double a)
    {
      return a.FloorToMultipleDouble (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float FloorToWholeFloat (this float a)
    {
      return a.FloorToMultipleFloat (1f);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long FloorToWholeLong (this long a)
    {
      return a.FloorToMultipleLong (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int FloorToWholeInt (this int a)
    {
      return a.FloorToMultipleInt (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short FloorToWholeShort (this short a)
    {
      return a.FloorToMultipleShort (1);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public byte FloorToWholeByte (this byte a)
    {
      return a.FloorToMultipleByte (1);
    }

    /// <summary>
    /// Math.Truncate drops the fraction toward zero, so 2.7m gives 2 and -2.7m gives -2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal TruncateDecimal (this decimal a)
    {
      return Math.Truncate (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double TruncateDouble (this double a)
    {
      return Math.Truncate (a);
    }

    /// <summary>
    /// Math.Abs of a decimal never fails, since every decimal value has a representable negation.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public decimal AbsDecimal (this decimal a)
    {
      return Math.Abs (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double AbsDouble (this double a)
    {
      return Math.Abs (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float AbsFloat (this float a)
    {
      return Math.Abs (a);
    }

    /// <summary>
    /// Math.Abs throws OverflowException for short.MinValue, because +32768 does not fit in a
    /// short; int.MinValue, long.MinValue and sbyte.MinValue behave the same in the overloads
    /// below.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public short AbsShort (this short a)
    {
      return Math.Abs (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int AbsInt (this int a)
    {
      return Math.Abs (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long AbsLong (this long a)
    {
      return Math.Abs (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public sbyte AbsSByte (this sbyte a)
    {
      return Math.Abs (a);
    }

    /// <summary>
    /// Math.BigMul forms the full 64-bit product, so int.MaxValue times int.MaxValue, which
    /// overflows int, returns 4611686014132420609.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long MultiplyToLong (this int a, int b)
    {
      return Math.BigMul (a, b);
    }

    /// <summary>
    /// Returns the quotient and writes the remainder to result. Both truncate toward zero: 7 and 3
    /// return 2 with result 1, and -7 and 3 return -2 with result -1. A zero b throws
    /// DivideByZeroException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int DivRemInt (this int a, int b, out int result)
    {
      return Math.DivRem (a, b, out result);
    }

    /// <summary>
    /// Same quotient and remainder rule as DivRemInt, for long.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public long DivRemLong (this long a, long b, out long result)
    {
      return Math.DivRem (a, b, out result);
    }

    /// <summary>
    /// Returns e raised to a; large inputs such as 1000 overflow to PositiveInfinity, and large
    /// negative inputs approach 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double ExponentialDouble (this double a)
    {
      return Math.Exp (a);
    }

    /// <summary>
    /// Computes a - b * n, where n is a / b rounded to the nearest whole number, ties to even. The
    /// result can be negative where % would not be: 8 and 3 give 8 - 9 = -1, while 8 % 3 is 2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double IeeeRemainderDouble (this double a, double b)
    {
      return Math.IEEERemainder (a, b);
    }

    /// <summary>
    /// Natural logarithm: 0 gives NegativeInfinity and any negative a gives NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double NaturalLogDouble (this double a)
    {
      return Math.Log (a);
    }

    /// <summary>
    /// Logarithm of a in base b: 8 and 2 give 3, and 100 and 10 give 2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double LogDouble (this double a, double b)
    {
      return Math.Log (a, b);
    }

    /// <summary>
    /// Base-10 logarithm: 1000 gives 3, and 0 gives NegativeInfinity.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double Log10Double (this double a)
    {
      return Math.Log10 (a);
    }

    /// <summary>
    /// Raises a to the power b: 2 and 10 give 1024. A negative base with a non-integer exponent,
    /// such as -8 and 1.0/3, gives NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double PowerDouble (this double a, double b)
    {
      return Math.Pow (a, b);
    }

    /// <summary>
    /// Math.Sign returns -1, 0 or 1, so -0.5m gives -1 and 0m gives 0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int SignDecimal (this decimal a)
    {
      return Math.Sign (a);
    }

    /// <summary>
    /// Math.Sign throws ArithmeticException when a is NaN, instead of returning a value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int SignDouble (this double a)
    {
      return Math.Sign (a);
    }

    /// <summary>
    /// Same as SignDouble: a NaN float throws ArithmeticException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int SignFloat (this float a)
    {
      return Math.Sign (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int SignShort (this short a)
    {
      return Math.Sign (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int SignInt (this int a)
    {
      return Math.Sign (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public int SignLong (this long a)
    {
      return Math.Sign (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    [CLSCompliant (false)]
    static public int SignSByte (this sbyte a)
    {
      return Math.Sign (a);
    }

    /// <summary>
    /// Square root: a negative a gives NaN, and -0.0 gives -0.0.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double SqrtDouble (this double a)
    {
      return Math.Sqrt (a);
    }

    /// <summary>
    /// Inclusive range test that accepts the bounds in either order: 5 with 10 and 2 is true, and
    /// so is 2 with 10 and 2. With b equal to c, only a equal to b passes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenDecimal (this decimal a, decimal b, decimal c)
    {
      return (b < c) ? ((b <= a) && (a <= c)) : ((c <= a) && (a <= b));
    }

    /// <summary>
    /// A NaN in a, b or c makes every comparison it takes part in false, so the result is false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenDouble (this double a, double b, double c)
    {
      return (b < c) ? ((b <= a) && (a <= c)) : ((c <= a) && (a <= b));
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenFloat (this float a, float b, float c)
    {
      return (b < c) ? ((b <= a) && (a <= c)) : ((c <= a) && (a <= b));
    }

    /// <summary>
    /// The integer versions write the same test the other way round: b &gt;= c chooses the swapped
    /// bounds, and !(a &gt; b) stands for a &lt;= b. For integers these agree, so 2 with 2 and 2 is
    /// true.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenLong (this long a, long b, long c)
    {
      return (b >= c) ? ((c <= a) && !(a > b)) : ((b <= a) && !(a > c));
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenInt (this int a, int b, int c)
    {
      return (b >= c) ? ((c <= a) && !(a > b)) : ((b <= a) && !(a > c));
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenShort (this short a, short b, short c)
    {
      return (b >= c) ? ((c <= a) && !(a > b)) : ((b <= a) && !(a > c));
    }

    /// <summary>
    /// The byte comparisons are done after promotion to int, which leaves the result unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsBetweenByte (this byte a, byte b, byte c)
    {
      return (b >= c) ? ((c <= a) && !(a > b)) : ((b <= a) && !(a > c));
    }

    /// <summary>
    /// NaN never equals itself, so a == double.NaN is always false; double.IsNaN is what detects
    /// it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsNaNDouble (this double a)
    {
      return double.IsNaN (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public bool IsNaNFloat (this float a)
    {
      return float.IsNaN (a);
    }

    /// <summary>
    /// Only NaN is replaced; both infinities pass through unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double NaNToZeroDouble (this double a)
    {
      if (double.IsNaN (a)) return 0.0;
      return a;
    }

    /// <summary>
    /// Returns value only when a is NaN, so infinities and every other number pass through.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double NaNToDefaultDouble (this double a, double value)
    {
      if (double.IsNaN (a)) return value;
      return a;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float NaNToZeroFloat (this float a)
    {
      if (float.IsNaN (a)) return 0f;
      return a;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public float NaNToDefaultFloat (this float a, float value)
    {
      if (float.IsNaN (a)) return value;
      return a;
    }

    /// <summary>
    /// Arc cosine in radians, in the range 0 to π; any a outside [-1, 1] gives NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double AcosDouble (this double a)
    {
      return Math.Acos (a);
    }

    /// <summary>
    /// Arc sine in radians, in the range -π/2 to π/2; any a outside [-1, 1] gives NaN.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double AsinDouble (this double a)
    {
      return Math.Asin (a);
    }

    /// <summary>
    /// Arc tangent in radians, strictly between -π/2 and π/2 for finite a.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double AtanDouble (this double a)
    {
      return Math.Atan (a);
    }

    /// <summary>
    /// a is the y coordinate and b the x coordinate, and the angle is measured from the positive x
    /// axis. Atan2Double(1, -1) gives 3π/4, while AtanDouble(1 / -1) would give -π/4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double Atan2Double (this double a, double b)
    {
      return Math.Atan2 (a, b);
    }

    /// <summary>
    /// The input is an angle in radians: CosDouble(Math.PI) gives -1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double CosDouble (this double a)
    {
      return Math.Cos (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double CoshDouble (this double a)
    {
      return Math.Cosh (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double SinDouble (this double a)
    {
      return Math.Sin (a);
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double SinhDouble (this double a)
    {
      return Math.Sinh (a);
    }

    /// <summary>
    /// The input is in radians; near odd multiples of π/2 the result grows very large rather than
    /// becoming infinite, since π/2 is not exact in double.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double TanDouble (this double a)
    {
      return Math.Tan (a);
    }

    /// <summary>
    /// Hyperbolic tangent, which stays between -1 and 1 and reaches them only for large inputs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public double TanhDouble (this double a)
    {
      return Math.Tanh (a);
    }

    /// <summary>
    /// Half-open and lazy: yields start, start + 1, and so on while i &lt; bound, so 0m.To(3m)
    /// gives 0, 1, 2, and equal start and bound give nothing. The step and the counter are declared
    /// together, both as decimal.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<decimal> To (this decimal start, decimal bound)
    {
      for (decimal value = (start <= bound) ? 1 : -1, i = start; i < bound; i += value)
        yield return i;
    }

    /// <summary>
    /// Adds step after each yield and excludes bound: 0m.To(1m, 0.25m) yields 0, 0.25, 0.5 and
    /// 0.75.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<decimal> To (this decimal start, decimal bound, decimal step)
    {
      for (decimal i = start; i < bound; i += step)
        yield return i;
    }

    /// <summary>
    /// Same half-open rule for double: 0.5.To(3.0) yields 0.5, 1.5 and 2.5.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<double> To (this double start, double bound)
    {
      for (double value = (start <= bound) ? 1 : -1, i = start; i < bound; i += value)
        yield return i;
    }

    /// <summary>
    /// Same as the decimal step overload: 0.0.To(1.0, 0.25) yields 0, 0.25, 0.5 and 0.75.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<double> To (this double start, double bound, double step)
    {
      for (double i = start; i < bound; i += step)
        yield return i;
    }

    /// <summary>
    /// Float version of the half-open sequence: 1f.To(3f) yields 1 and 2.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<float> To (this float start, float bound)
    {
      for (float value = (start <= bound) ? 1 : -1, i = start; i < bound; i += value)
        yield return i;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<float> To (this float start, float bound, float step)
    {
      for (float i = start; i < bound; i += step)
        yield return i;
    }

    /// <summary>
    /// Integer version of the half-open rule: 1L.To(4L) yields 1, 2 and 3.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<long> To (this long start, long bound)
    {
      for (long value = (start <= bound) ? 1 : -1, i = start; i < bound; i += value)
        yield return i;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<long> To (this long start, long bound, long step)
    {
      for (long i = start; i < bound; i += step)
        yield return i;
    }

    /// <summary>
    /// 1.To(4) yields 1, 2 and 3, and 4.To(4) yields nothing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<int> To (this int start, int bound)
    {
      for (int value = (start <= bound) ? 1 : -1, i = start; i < bound; i += value)
        yield return i;
    }

    /// <summary>
    /// Adds step each round while i &lt; bound: 0.To(10, 3) yields 0, 3, 6 and 9.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<int> To (this int start, int bound, int step)
    {
      for (int i = start; i < bound; i += step)
        yield return i;
    }

    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<short> To (this short start, short bound)
    {
      // Compound += on a short narrows the int sum back to short, which is why value and i can
      // both stay short.
      for (short value = (start <= bound) ? (short)1 : (short)-1, i = start; i < bound; i += value)
        yield return i;
    }

    /// <summary>
    /// Short version of the step overload: with start 0, bound 5 and step 2 it yields 0, 2 and 4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static public IEnumerable<short> To (this short start, short bound, short step)
    {
      for (short i = start; i < bound; i += step)
        yield return i;
    }
  }
}
