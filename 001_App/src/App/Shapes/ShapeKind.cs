namespace App.Shapes
{
    /// <summary>
    /// How a window is animated in and out.
    /// </summary>
    public enum ShapeKind
    {
        None,
        Scale,
        Rect
    }
}
