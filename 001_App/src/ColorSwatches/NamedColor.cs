/*
 * Pairs an optional WPF color with a display name and gives the pair value equality, so that two
 * instances with the same color and name compare equal and hash alike.
 */
using System.Runtime.CompilerServices;
using System.Windows.Media;
namespace ColorSwatches
{
  public class NamedColor
  {
    private Color? _color;
    private string _name;
    public Color? Color
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this._color;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this._color = value;
      }
    }
    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this._name;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this._name = value;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)] public NamedColor(Color? color, string name)
    {
      this.Color = color;
      this.Name = name;
    }
    [MethodImpl(MethodImplOptions.NoInlining)] public override bool Equals(object obj)
    {
      NamedColor colorSelectItem = obj as NamedColor;
      if (colorSelectItem == null) return false;
      // Nullable equality treats two missing colors as equal, so colorless items match on name
      // alone.
      return colorSelectItem.Color.Equals(this.Color) && colorSelectItem.Name.Equals(this.Name);
    }
    [MethodImpl(MethodImplOptions.NoInlining)] public override int GetHashCode()
    {
      // A missing color hashes to zero, which leaves the name's hash as the result.
      return this.Color.GetHashCode() ^ this.Name.GetHashCode();
    }
  }
}
