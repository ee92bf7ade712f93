using System.Drawing;

namespace CyneBex.Properties
{
    /// <summary>
    /// The program's embedded images are not part of these sources: there is no logo to draw in
    /// the middle of a QR code, so none is given and the code is drawn without it.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap msRhH8feaF() => null;
    }
}
