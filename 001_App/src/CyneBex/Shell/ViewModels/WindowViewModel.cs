namespace CyneBex.Shell.ViewModels
{
    /// <summary>
    /// The names under which the window animations register the window and its transforms.
    /// </summary>
    public static class WindowViewModel
    {
        public const string TargetNameForm = "AnimatedForm";

        public const string TargetNameFormScaleTransform = "AnimatedFormScale";

        public const string TargetNameFormRotateTransform = "AnimatedFormRotate";

        public const string TargetNameFormTranslateTransform = "AnimatedFormTranslate";

        public const string TargetNameRectangle = "AnimatedRectangle";
    }
}
