/*
 * Gives a control one stored color, which is read and replaced through a property without checks
 * or change notification.
 */
using System.Drawing;
using System.Runtime;
using System.Runtime.CompilerServices;
using CyneBex.Icons;
using pehy2rdswEYlIvyHnG;

namespace Widgets.Colors
{
   public class ColoredControl : BaseControl
   {
      private Color color;

      public Color Color
      {
         // NoInlining keeps both accessors as real calls that the JIT cannot inline.
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            return color;
         }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set
         {
            color = value;
         }
      }
   }
}
