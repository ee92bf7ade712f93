/*
 * Builds WPF Storyboards that fade, rotate, scale, clip, move and resize a window, and returns
 * them unstarted; the only storyboard begun here is the second stage that AnimationRunner starts
 * itself. Most builders register the window and the transform or clip object they animate under
 * fixed names from WindowViewModel in the window's namescope, and each animation points at one of
 * those names, so a returned storyboard must be begun against that same window. Scale, rotation
 * and translation animations share one TransformGroup that SetStoryboardAnimationTarget installs
 * once and then reuses, while SetClip replaces the clip geometry on every call. The tray
 * animations run in two stages: AnimationRunner holds the prepared animations until the first
 * storyboard completes. MoveAndScaleIn stores its points in static fields that MoveAndScaleOut
 * reads back, so the two calls depend on their order.
 */
namespace WindowAnimations
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using CyneBex.Shell.ViewModels;
    using System.Windows.Forms;
    using App.Shapes;
    using TransformGroups;
    using ElementEffects;
    using GradientSettings;
    using RectAnimations;
    using TrayIconInterop;
    using DoubleAnimation;
    using WindowManagement;

    /// <summary>
    /// Has only static members, so the sizes and points below are shared by every window animated
    /// through it.
    /// </summary>
    internal class WindowAnimator
    {
        /// <summary>
        /// Public, mutable default naming the clip-rectangle kind; ShowWindow and HideWindow take
        /// their kind from their own argument instead.
        /// </summary>
        internal static ShapeKind DefaultAnimation = ShapeKind.Rect;

        /// <summary>
        /// Size used to centre the window on the work area and to offset the tray start points; on
        /// a 1920-wide screen with a 1040-high work area it centres at (525, 220).
        /// </summary>
        private static Size ballSize = new Size(870, 600);

        private static Point lastShowPoint;

        /// <summary>
        /// End translation stored by the last MoveAndScaleIn call and used as the start by
        /// MoveAndScaleOut; until MoveAndScaleIn runs it is (0, 0).
        /// </summary>
        private static Point endPoint = new Point(0, 0);

        /// <summary>
        /// Start translation stored by MoveAndScaleIn and used as the end by MoveAndScaleOut; it is
        /// also (0, 0) until then.
        /// </summary>
        private static Point startPoint = default(Point);

        /// <summary>
        /// Scale factor that the move-and-scale pair shrinks to and grows back from.
        /// </summary>
        private static double scale = 0.01;

        /// <summary>
        /// Bounds, given as X and Y, that MoveAndScaleIn uses to place the end point so that the
        /// window's far corner meets them.
        /// </summary>
        public static Point ScreenSize = new Point(1300, 860);

        /// <summary>
        /// Translation that MoveAndScaleIn starts from and MoveAndScaleOut returns to.
        /// </summary>
        public static Point StartOffset = new Point(100, 100);

        /// <summary>
        /// get Form show Storyboard
        /// </summary>
        public static Storyboard ShowWindow(Window window, ShapeKind type = ShapeKind.None)
        {
            // Stays null for None and for any kind without a case, and None is the default
            // argument, so callers must check for null before calling Begin.
            Storyboard storyboard = null;

            // set show mode
            switch (type)
            {
                case ShapeKind.None:
                    break;

                case ShapeKind.Scale:
                    storyboard = BuildScaleAppearStoryboard(window);
                    break;

                case ShapeKind.Rect:
                    storyboard = BuildRectAppearStoryboard(window);
                    break;
                default:
                    break;
            }
            return storyboard;
        }

        /// <summary>
        /// Get the form disappearance animation
        /// </summary>
        public static Storyboard HideWindow(Window window, ShapeKind type = ShapeKind.None)
        {
            // As in ShowWindow, None and unlisted kinds return null; Rect is routed to the public
            // BuildRectOut.
            Storyboard storyboard = null;

            // Set the display method
            switch (type)
            {
                case ShapeKind.None:
                    break;

                case ShapeKind.Scale:
                    storyboard = BuildScaleDisappearStoryboard(window);
                    break;

                case ShapeKind.Rect:
                    storyboard = BuildRectOut(window);
                    break;
                default:
                    break;
            }
            return storyboard;
        }

        /// <summary>
        /// get form show Storyboard  ---  Magnification
        /// </summary>
        private static Storyboard BuildScaleAppearStoryboard(Window window)
        {
            // CreateScaleStoryboard reads GetRotation as the opacity and rotation duration (0.8 s)
            // and GetSkew as the scale duration (0.5 s).
            TransformSet data = new TransformSet();
            data.SetRotation(0.8);
            data.SetSkew(0.5);
            // Makes one full turn while fading in, so the window ends at 360 degrees, which looks
            // the same as its normal angle.
            data.Angle.From = 0;
            data.Angle.To = 360;
            data.Opacity.From = 0;
            data.Opacity.To = 1;
            // Starts at under one percent of full size; Power 5 is handed to PowerDoubleAnimation
            // along with the range.
            data.ScaleX.From = 0.008;
            data.ScaleX.To = 1;
            data.ScaleX.Power = 5;
            // ScaleY takes ScaleX's From, To and Power, so both axes grow by the same factor and
            // the aspect ratio holds.
            data.ScaleY = data.ScaleX;
            return CreateScaleStoryboard(window, data);
        }

        /// <summary>
        /// Get the form disappearance Storyboard
        /// </summary>
        private static Storyboard BuildScaleDisappearStoryboard(Window window)
        {
            // Mirrors the appear settings: the same 0.8 s and 0.5 s durations, a turn from 360
            // back to 0, a fade to 0, and a shrink to 0.008 with Power 0.5.
            TransformSet data = new TransformSet();
            data.SetRotation(0.8);
            data.SetSkew(0.5);
            data.Angle.From = 360;
            data.Angle.To = 0;
            data.Opacity.From = 1;
            data.Opacity.To = 0;
            data.ScaleX.From = 1;
            data.ScaleX.To = 0.008;
            data.ScaleX.Power = 0.5;
            data.ScaleY = data.ScaleX;
            return CreateScaleStoryboard(window, data);
        }

        /// <summary>
        /// Obtain a amplification reduced Storyboard
        /// </summary>
        private static Storyboard CreateScaleStoryboard(Window window, TransformSet data)
        {
            // Opacity and rotation share the first duration and both scale animations use the
            // second, so with the appear values the scale finishes at 0.5 s while the fade and
            // turn run on to 0.8 s.
            TimeSpan duration = TimeSpan.FromSeconds(data.GetRotation());
            TimeSpan scaleDuration = TimeSpan.FromSeconds(data.GetSkew());
            Storyboard result = new Storyboard();

            // Generate animation of transparency changes
            DoubleAnimation transform = new DoubleAnimation();
            transform.To = data.Opacity.To;
            transform.From = data.Opacity.From;
            transform.Duration = duration;
            // This name resolves only in the namescope where SetStoryboardAnimationTarget
            // registers the window, so the storyboard has to be begun against this window.
            transform.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            //Register animated objects
            SetStoryboardAnimationTarget(window);

            // Generate animation of the rotation
            DoubleAnimation transformAngle = new DoubleAnimation();
            transformAngle.From = data.Angle.From;
            transformAngle.To = data.Angle.To;
            transformAngle.Duration = duration;
            // Targets the RotateTransform that SetStoryboardAnimationTarget adds when it builds a
            // new group with rotation enabled, which is the default.
            transformAngle.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormRotateTransform);

            // Generate an enlarged scale
            PowerDoubleAnimation ScaleXAnimation = new PowerDoubleAnimation();
            ScaleXAnimation.From = data.ScaleX.From;
            ScaleXAnimation.To = data.ScaleX.To;
            ScaleXAnimation.Duration = scaleDuration;
            // The X and Y animations both target the same ScaleTransform name and differ only in
            // the property assigned below.
            ScaleXAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            ScaleXAnimation.Power = data.ScaleX.Power;
            PowerDoubleAnimation ScaleYAnimation = new PowerDoubleAnimation();
            ScaleYAnimation.From = data.ScaleY.From;
            ScaleYAnimation.To = data.ScaleY.To;
            ScaleYAnimation.Duration = scaleDuration;
            ScaleYAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            ScaleYAnimation.Power = data.ScaleY.Power;

            // Set the animated target properties
            Storyboard.SetTargetProperty(transform, new PropertyPath(UIElement.OpacityProperty));
            Storyboard.SetTargetProperty(transformAngle, new PropertyPath(RotateTransform.AngleProperty));
            Storyboard.SetTargetProperty(ScaleXAnimation, new PropertyPath(ScaleTransform.ScaleXProperty));
            Storyboard.SetTargetProperty(ScaleYAnimation, new PropertyPath(ScaleTransform.ScaleYProperty));

            // Add animation time axis
            result.Children.Add(transform);
            result.Children.Add(transformAngle);
            result.Children.Add(ScaleXAnimation);
            result.Children.Add(ScaleYAnimation);
            return result;
        }

        /// <summary>
        /// Register GroupTransform
        /// </summary>
        private static void SetStoryboardAnimationTarget(FrameworkElement window, bool hasRotate = true)
        {
            // Runs before the early return, so the window can be found by name for opacity
            // animations even when its transform group already exists.
            window.RegisterName(WindowViewModel.TargetNameForm, window);

            // Any existing TransformGroup, including one set outside this class, is kept together
            // with the names registered when it was built, so later animations act on the same
            // transform objects.
            if (window.RenderTransform is TransformGroup)
            {
                return;
            }

            // Children apply in order (scale, then rotation, then translation), so translation
            // offsets are not themselves scaled or rotated.
            TransformGroup transformGroup = new TransformGroup();

            // set scale-transformer value
            ScaleTransform formScaleTransform = new ScaleTransform();
            // An identity scale, so installing the group does not change how the window looks
            // until an animation runs.
            formScaleTransform.ScaleX = 1;
            formScaleTransform.ScaleY = 1;

            // Register scale transformation Storyboard Name
            if (window.FindName(WindowViewModel.TargetNameFormScaleTransform) != null)
            {
                // WPF rejects a name that is already bound to a different object, so the stale
                // registration is removed before the new ScaleTransform takes the name.
                window.UnregisterName(WindowViewModel.TargetNameFormScaleTransform);
            }
            transformGroup.Children.Add(formScaleTransform);
            window.RegisterName(WindowViewModel.TargetNameFormScaleTransform, formScaleTransform);

            // Set and register the rotation transform
            if (hasRotate == true)
            {
                // Rotating about the centre (0.5, 0.5 in relative units) keeps the spin from
                // swinging around the top-left corner; the same origin also applies to the scale.
                window.RenderTransformOrigin = new Point(0.5, 0.5);
                RotateTransform rotateTransform = new RotateTransform();

                if (window.FindName(WindowViewModel.TargetNameFormRotateTransform) != null)
                {
                    // Same reason as for the scale name: the previous RotateTransform must give up
                    // the name first.
                    window.UnregisterName(WindowViewModel.TargetNameFormRotateTransform);
                }
                window.RegisterName(WindowViewModel.TargetNameFormRotateTransform, rotateTransform);
                transformGroup.Children.Add(rotateTransform);
            }

            // Create and register the translate transform
            if (window.FindName(WindowViewModel.TargetNameFormTranslateTransform) != null)
            {
                window.UnregisterName(WindowViewModel.TargetNameFormTranslateTransform);
            }
            // Translation stays at zero until CreateBallMoveStoryboard animates its X and Y.
            TranslateTransform translateTransform = new TranslateTransform();
            window.RegisterName(WindowViewModel.TargetNameFormTranslateTransform, translateTransform);
            transformGroup.Children.Add(translateTransform);
            window.RenderTransform = transformGroup;
        }

        /// <summary>
        /// obtain form show Storyboard - open and close
        /// </summary>
        private static Storyboard BuildRectAppearStoryboard(Window window)
        {
            // CreateRectStoryboard reads the start value 1.2 as the opacity duration and the end
            // value 1 as the clip duration, so the clip is fully open 0.2 s before the fade ends.
            ElementEffect data = new ElementEffect();
            data.SetStartValue(1.2);
            data.SetEndValue(1);
            data.Opacity.From = 0;
            data.Opacity.To = 1;
            // The clip grows from a zero-size rectangle at the centre to the whole window; an 800
            // by 600 window goes from (400, 300, 0, 0) to (0, 0, 800, 600). It reads the set Width
            // and Height, not the rendered size.
            data.Rect.From = new Rect(window.Width / 2, window.Height / 2, 0, 0);
            data.Rect.To = new Rect(0, 0, window.Width, window.Height);
            // Power 5 is handed to PowerRectAnimation for the clip growth.
            data.Rect.Power = 5;
            return CreateRectStoryboard(window, data);
        }

        /// <summary>
        /// obtain form disappearance Storyboard - open and close
        /// </summary>
        public static Storyboard BuildRectOut(Window window)
        {
            // Opacity fades over 1 s with Power 0.5 while the clip closes in 0.5 s, so the window
            // is clipped away halfway through the fade.
            ElementEffect data = new ElementEffect();
            data.SetStartValue(1);
            data.Opacity.From = 1;
            data.Opacity.To = 0;
            data.Opacity.Power = 0.5;
            data.SetEndValue(0.5);
            // Reverse of the appear rectangles: from the full window down to a zero-size point at
            // the centre.
            data.Rect.From = new Rect(0, 0, window.Width, window.Height);
            data.Rect.To = new Rect(window.Width / 2, window.Height / 2, 0, 0);
            data.Rect.Power = 1;
            return CreateRectStoryboard(window, data);
        }

        /// <summary>
        /// Obtain form "open and close" Storyboard
        /// </summary>
        private static Storyboard CreateRectStoryboard(Window window, ElementEffect data)
        {
            // Registered directly here because this path animates a clip rather than the transform
            // group.
            window.RegisterName(WindowViewModel.TargetNameForm, window);
            // Resets the clip to the From rectangle; the rect animation below sets only To, so it
            // starts from this value when begun.
            SetClip(window, data.Rect.From);
            // The start value gives the opacity duration and the end value gives the clip
            // duration.
            TimeSpan duration = TimeSpan.FromSeconds(data.GetStartValue());
            TimeSpan durationRect = TimeSpan.FromSeconds(data.GetEndValue());
            Storyboard result = new Storyboard();

            // Set the animation of transparency change
            PowerDoubleAnimation opacityAnimation = new PowerDoubleAnimation();
            opacityAnimation.To = data.Opacity.To;
            opacityAnimation.From = data.Opacity.From;
            opacityAnimation.Duration = duration;
            opacityAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set the animation mask changes
            PowerRectAnimation anim = new PowerRectAnimation();
            anim.To = data.Rect.To;
            anim.Duration = durationRect;
            // Targets the RectangleGeometry that SetClip has just registered inside the window's
            // clip group.
            anim.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameRectangle);
            anim.Power = data.Rect.Power;

            // Set the animated target properties
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));
            Storyboard.SetTargetProperty(anim, new PropertyPath(RectangleGeometry.RectProperty));
            result.Children.Add(opacityAnimation);
            result.Children.Add(anim);
            return result;
        }

        /// <summary>
        /// set Clip
        /// </summary>
        private static void SetClip(Window window, Rect rect)
        {
            // The previous call's geometry still holds the name, and WPF rejects binding it to a
            // new object, so it is unregistered first.
            if (window.FindName(WindowViewModel.TargetNameRectangle) != null)
            {
                window.UnregisterName(WindowViewModel.TargetNameRectangle);
            }
            // The new group replaces any earlier clip outright, so only the latest rectangle
            // limits what is drawn; content outside it is hidden.
            GeometryGroup geometryGroup = new GeometryGroup();
            geometryGroup.FillRule = FillRule.Nonzero;
            RectangleGeometry rectangle = new RectangleGeometry();
            rectangle.Rect = rect;
            geometryGroup.Children.Add(rectangle);
            window.Clip = geometryGroup;
            // Registered after the clip is assigned, so the rect animation finds this exact
            // geometry by name.
            window.RegisterName(WindowViewModel.TargetNameRectangle, rectangle);
        }

        /// <summary>
        /// "Zoom" to show the form Storyboard
        /// </summary>
        public static Storyboard ShowWithScaleIn(Window window, EventHandler completed)
        {
            // Settings with isEnlarge true: scale from 1 down to 0.01 over 0.25 s, marked
            // reversed, so the storyboard keeps its final scale.
            GradientBrushSettings data = CreateBallScaleStoryboardBuilderData(true);
            return CreateBallScaleStoryboard(window, data, completed);
        }

        /// <summary>
        /// "Zoom out" the form disappears Storyboard
        /// </summary>
        public static Storyboard HideWithScaleOut(Window window, EventHandler completed)
        {
            // Settings with isEnlarge false: scale from 0.01 up to 1, not reversed, so the
            // storyboard's FillBehavior becomes Stop.
            GradientBrushSettings data = CreateBallScaleStoryboardBuilderData(false);
            return CreateBallScaleStoryboard(window, data, completed);
        }

        /// <summary>
        /// Get ball model "amplification and reduction" Storyboard configuration
        /// </summary>
        private static GradientBrushSettings CreateBallScaleStoryboardBuilderData(bool isEnlarge)
        {
            // The shrunken scale; at 0.01 an 870-pixel-wide window renders under 9 pixels wide.
            double scaleTo = 0.01;
            double duration = 0.25;
            bool lastShow = false;
            GradientBrushSettings arg = new GradientBrushSettings();
            // CreateBallScaleStoryboard reads OffsetY back as the move duration (0.6 s) and
            // OffsetX as the scale duration (0.25 s).
            arg.SetOffsetY(0.6);
            arg.SetOffsetX(duration);
            arg.Scale = new DoubleTween();
            arg.Scale.Power = 1;
            // Enlarge goes from full size down to scaleTo; the other branch runs the same range
            // the other way.
            if (isEnlarge == true)
            {
                arg.Scale.To = scaleTo;
                arg.Scale.From = 1;
            }
            else
            {
                arg.Scale.To = 1;
                arg.Scale.From = scaleTo;
            }

            // Get coordinates
            if (lastShow == true)
            {
                NotifyIcon notifyIcon = WindowManager.Singleton.GetNotifyIcon();
                double screenHeight = SystemParameters.WorkArea.Size.Height;
                double screenWidth = SystemParameters.FullPrimaryScreenWidth;
                Point defaultLocation = new Point((screenWidth - ballSize.Width) / 2, (screenHeight - ballSize.Height) / 2);

                Window currentMainWindow = System.Windows.Application.Current.MainWindow;
                System.Drawing.Rectangle notifyIconArea = TrayIconLocator.GetIconBounds(notifyIcon);
                Point notifyIconPosition = new Point(notifyIconArea.X, notifyIconArea.Y + notifyIconArea.Height / 2);
                if (isEnlarge == true)
                {
                    arg.StartPoint = new Point(currentMainWindow.Left, currentMainWindow.Top);
                    lastShowPoint = arg.StartPoint;
                    arg.EndPoint = new Point(notifyIconPosition.X - currentMainWindow.Width / 2, notifyIconPosition.Y - currentMainWindow.Height / 2);
                }
                else
                {
                    arg.StartPoint = notifyIconPosition;
                    arg.EndPoint = defaultLocation;
                }
            }
            // Enabled gates the move step; reversed follows isEnlarge and decides both
            // FillBehavior and whether the move may run.
            arg.SetIsEnabled(lastShow);
            arg.SetIsReversed(isEnlarge);
            return arg;
        }

        /// <summary>
        /// Get ball model "zoom" Storyboard with optional move
        /// </summary>
        private static Storyboard CreateBallScaleStoryboard(FrameworkElement window, GradientBrushSettings arg, EventHandler completed)
        {
            // Register animated object Name
            window.RegisterName(WindowViewModel.TargetNameForm, window);

            Storyboard storyboard = new Storyboard();
            // A storyboard that is not reversed stops holding its values when it ends, so the
            // animated properties fall back to their base values; a reversed one holds its final
            // scale.
            if (!arg.GetIsReversed())
            {
                storyboard.FillBehavior = FillBehavior.Stop;
            }

            // Move the window when enabled
            if (arg.GetIsEnabled() && !arg.GetIsReversed())
            {
                // The move takes OffsetY seconds and animates the window's own Left and Top; it
                // runs only when the settings are enabled and not reversed.
                TimeSpan baseDuration = TimeSpan.FromSeconds(arg.GetOffsetY());
                Point start = arg.StartPoint;
                Point end = arg.EndPoint;
                DoubleAnimation leftAnimation = new DoubleAnimation();
                leftAnimation.From = start.X;
                leftAnimation.To = end.X;
                leftAnimation.Duration = baseDuration;
                leftAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);
                DoubleAnimation topAnimation = new DoubleAnimation();
                topAnimation.From = start.Y;
                topAnimation.To = end.Y;
                topAnimation.Duration = baseDuration;
                topAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);
                Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));
                Storyboard.SetTargetProperty(topAnimation, new PropertyPath(Window.TopProperty));
                storyboard.Children.Add(leftAnimation);
                storyboard.Children.Add(topAnimation);
            }
            // The scale runs for OffsetX seconds alongside any move, and both start when the
            // storyboard begins.
            TimeSpan duration = TimeSpan.FromSeconds(arg.GetOffsetX());

            // Register GroupTransform
            SetStoryboardAnimationTarget(window);

            // Zoom animation
            DoubleAnimation scaleXAnimation = new DoubleAnimation();
            scaleXAnimation.From = arg.Scale.From;
            scaleXAnimation.To = arg.Scale.To;
            scaleXAnimation.Duration = duration;
            scaleXAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            DoubleAnimation scaleYAnimation = new DoubleAnimation();
            scaleYAnimation.From = arg.Scale.From;
            scaleYAnimation.To = arg.Scale.To;
            scaleYAnimation.Duration = duration;
            scaleYAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            Storyboard.SetTargetProperty(scaleXAnimation, new PropertyPath(ScaleTransform.ScaleXProperty));
            Storyboard.SetTargetProperty(scaleYAnimation, new PropertyPath(ScaleTransform.ScaleYProperty));
            // Adding a null handler leaves the event unchanged, so callers may pass null here.
            storyboard.Completed += completed;
            // Centring the origin makes the window shrink and grow around its middle; this also
            // covers windows whose group existed before, where SetStoryboardAnimationTarget
            // returned without setting it.
            window.RenderTransformOrigin = new Point(0.5, 0.5);
            storyboard.Children.Add(scaleXAnimation);
            storyboard.Children.Add(scaleYAnimation);
            return storyboard;
        }

        /// <summary>
        /// Show the form moving out of the tray icon
        /// </summary>
        public static Storyboard ShowFromCenter(Window window, EventHandler completed)
        {
            // Settings run from the centred default location toward the tray icon: scale 1 to 0.02
            // in 0.5 s, move in 0.6 s, reversed so the scale runs first.
            GradientBrushSettings data = CreateTrayStoryboardBuilderData(true);
            window.RenderTransformOrigin = new Point(0.5, 0.5);
            // Shifts the start by half the ball width and half the window's height; with a default
            // location of (525, 220) and a 600-high window it becomes (960, 520).
            data.StartPoint = new Point(data.StartPoint.X + ballSize.Width / 2, data.StartPoint.Y + window.Height / 2);
            return CreateBallStoryboard(window, data, completed);
        }

        /// <summary>
        /// Move the form back from the tray icon
        /// </summary>
        public static Storyboard HideToCenter(Window window, EventHandler completed)
        {
            // Settings run from the tray icon back to the centred location: scale 0.02 to 1 in 0.4
            // s, not reversed, so the move runs first.
            GradientBrushSettings data = CreateTrayStoryboardBuilderData(false);
            window.RenderTransformOrigin = new Point(0.5, 0.5);
            // Pulls the start up and left by half the ball size; a tray point of (1800, 1062)
            // becomes (1365, 762).
            data.StartPoint = new Point(data.StartPoint.X - ballSize.Width / 2, data.StartPoint.Y - ballSize.Height / 2);
            return CreateBallStoryboard(window, data, completed);
        }

        /// <summary>
        /// Get the tray icon move Storyboard configuration
        /// </summary>
        private static GradientBrushSettings CreateTrayStoryboardBuilderData(bool isEnlarge)
        {
            // The target point is the icon's left edge at its vertical middle; Height / 2 is
            // integer division, so a 24-high icon at (1800, 1050) gives (1800, 1062) and a 25-high
            // one gives the same.
            System.Drawing.Rectangle notifyIconArea = TrayIconLocator.GetIconBounds(WindowManager.Singleton.GetNotifyIcon());
            double screenHeight = SystemParameters.WorkArea.Size.Height;
            double screenWidth = SystemParameters.FullPrimaryScreenWidth;
            // Centres a window of ballSize using the work area height and the primary screen
            // width.
            Point defaultLocation = new Point((screenWidth - ballSize.Width) / 2, (screenHeight - ballSize.Height) / 2);
            Point notifyIconPosition = new Point(notifyIconArea.X, notifyIconArea.Y + notifyIconArea.Height / 2);
            // Smallest scale the tray animations reach: 2 percent of full size.
            double scaleTo = 0.02;
            GradientBrushSettings arg = new GradientBrushSettings();
            arg.Scale = new DoubleTween();
            // CreateBallStoryboard reads OffsetY as the move duration (0.6 s) and OffsetX as the
            // scale duration (0.4 s).
            arg.SetOffsetY(0.6);
            arg.SetOffsetX(0.4);
            arg.Scale.Power = 1;
            if (isEnlarge == true)
            {
                arg.StartPoint = defaultLocation;
                arg.EndPoint = notifyIconPosition;
                arg.Scale.To = scaleTo;
                arg.Scale.From = 1;
                // The shrink toward the tray overrides the scale duration to 0.5 s.
                arg.SetOffsetX(0.5);
            }
            else
            {
                arg.StartPoint = notifyIconPosition;
                arg.EndPoint = defaultLocation;
                arg.Scale.To = 1;
                arg.Scale.From = scaleTo;
            }
            // Reversed, meaning toward the tray, makes CreateBallStoryboard scale first and move
            // second; the other direction moves first.
            arg.SetIsReversed(isEnlarge);
            return arg;
        }

        /// <summary>
        /// get ball model "amplification and reduction" Storyboard configuration
        /// </summary>
        private static Storyboard CreateBallStoryboard(Window window, GradientBrushSettings arg, EventHandler completed)
        {
            // AnimationRunner keeps the window, the settings, the caller's callback and all four
            // animations, so its completion handler can start whichever stage this storyboard
            // leaves out.
            AnimationRunner hanlder = new AnimationRunner();
            hanlder.completed = completed;
            hanlder.arg = arg;
            hanlder.window = window;

            // Register animated object Name
            hanlder.window.RegisterName(WindowViewModel.TargetNameForm, hanlder.window);

            // Create a zoom animation
            Storyboard storyboard = new Storyboard();
            if (!hanlder.arg.GetIsReversed())
            {

                // Set FillBehavior to Stop, so the previous position is restored when the animation stops.
                storyboard.FillBehavior = FillBehavior.Stop;
            }
            // The move duration comes from OffsetY, and the Left and Top animations target the
            // window itself.
            TimeSpan baseDuration = TimeSpan.FromSeconds(hanlder.arg.GetOffsetY());
            Point start = hanlder.arg.StartPoint;
            Point end = hanlder.arg.EndPoint;
            hanlder.leftAnimation = new DoubleAnimation();
            hanlder.leftAnimation.From = start.X;
            hanlder.leftAnimation.To = end.X;
            hanlder.leftAnimation.Duration = baseDuration;
            hanlder.leftAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);
            hanlder.topAnimation = new DoubleAnimation();
            hanlder.topAnimation.From = start.Y;
            hanlder.topAnimation.To = end.Y;
            hanlder.topAnimation.Duration = baseDuration;
            hanlder.topAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // give animated Left、Top
            Storyboard.SetTargetProperty(hanlder.leftAnimation, new PropertyPath(Window.LeftProperty));
            Storyboard.SetTargetProperty(hanlder.topAnimation, new PropertyPath(Window.TopProperty));
            // The scale duration comes from OffsetX.
            TimeSpan duration = TimeSpan.FromSeconds(hanlder.arg.GetOffsetX());

            // Register GroupTransform
            SetStoryboardAnimationTarget(hanlder.window);

            // Zoom animation
            hanlder.scaleXAnimation = new DoubleAnimation();
            hanlder.scaleXAnimation.From = hanlder.arg.Scale.From;
            hanlder.scaleXAnimation.To = hanlder.arg.Scale.To;
            hanlder.scaleXAnimation.Duration = duration;
            hanlder.scaleXAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            hanlder.scaleYAnimation = new DoubleAnimation();
            hanlder.scaleYAnimation.From = hanlder.arg.Scale.From;
            hanlder.scaleYAnimation.To = hanlder.arg.Scale.To;
            hanlder.scaleYAnimation.Duration = duration;
            hanlder.scaleYAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            Storyboard.SetTargetProperty(hanlder.scaleXAnimation, new PropertyPath(ScaleTransform.ScaleXProperty));
            Storyboard.SetTargetProperty(hanlder.scaleYAnimation, new PropertyPath(ScaleTransform.ScaleYProperty));
            // Only one pair goes into this storyboard: when reversed the scale runs now and the
            // move waits for OnAnimationCompleted; otherwise the move runs now and the scale runs
            // later.
            if (hanlder.arg.GetIsReversed() == true)
            {
                storyboard.Children.Add(hanlder.scaleXAnimation);
                storyboard.Children.Add(hanlder.scaleYAnimation);
            }
            else
            {
                storyboard.Children.Add(hanlder.leftAnimation);
                storyboard.Children.Add(hanlder.topAnimation);
            }
            // The caller's callback is not attached here; the runner attaches it to the second
            // storyboard, so it fires only after both stages.
            storyboard.Completed += hanlder.OnAnimationCompleted;
            return storyboard;
        }

        /// <summary>
        /// Slides the translation from StartOffset toward the corner limit in ScreenSize while
        /// shrinking to scale, both over 0.8 s; the computed points stay in the static fields for
        /// MoveAndScaleOut.
        /// </summary>
        public static Storyboard MoveAndScaleIn(FrameworkElement window)
        {
            // screen size
            double screenHeight = SystemParameters.WorkArea.Size.Height;
            double screenWidth = SystemParameters.FullPrimaryScreenWidth;

            // Get default coordinates
            startPoint.X = StartOffset.X;
            startPoint.Y = StartOffset.Y;
            // Puts the far edges at ScreenSize; a 300 by 200 window gives (1000, 660) with the
            // default 1300 by 860 and starts from (100, 100).
            endPoint.X = ScreenSize.X - window.Width;
            endPoint.Y = ScreenSize.Y - window.Height;
            GradientBrushSettings data = new GradientBrushSettings();
            data.SetOffsetY(0.8);
            data.SetOffsetX(0.8);
            data.StartPoint = startPoint;
            data.EndPoint = endPoint;
            data.SetIsReversed(true);
            // Shrinks from full size to the shared scale, 0.01 by default.
            data.Scale = new DoubleTween() { From = 1, To = scale };
            return CreateBallMoveStoryboard(window, data);
        }


        /// <summary>
        /// Plays MoveAndScaleIn in reverse with the points that call stored: translation from the
        /// saved end back to the saved start, and scale from scale back to 1.
        /// </summary>
        public static Storyboard MoveAndScaleOut(FrameworkElement window)
        {
            GradientBrushSettings data = new GradientBrushSettings();
            data.SetOffsetY(0.8);
            data.SetOffsetX(0.8);
            data.StartPoint = endPoint;
            data.EndPoint = startPoint;
            data.SetIsReversed(false);
            data.Scale = new DoubleTween() { From = scale, To = 1 };
            return CreateBallMoveStoryboard(window, data);
        }

        /// <summary>
        /// Moves the element by animating the TranslateTransform in its transform group instead of
        /// Window.Left and Window.Top, so this works for any FrameworkElement with that group.
        /// </summary>
        private static Storyboard CreateBallMoveStoryboard(FrameworkElement window, GradientBrushSettings arg)
        {
            // Register an animation object name
            window.RegisterName(WindowViewModel.TargetNameForm, window);

            // Create a zoom animation
            Storyboard storyboard = new Storyboard();
            // Translation takes OffsetY seconds and scale takes OffsetX seconds; both are 0.8 s
            // from the two public callers, so they start and end together.
            TimeSpan baseDuration = TimeSpan.FromSeconds(arg.GetOffsetY());
            Point start = arg.StartPoint;
            Point end = arg.EndPoint;
            DoubleAnimation leftAnimation = new DoubleAnimation();
            leftAnimation.From = arg.StartPoint.X;
            leftAnimation.To = arg.EndPoint.X;
            leftAnimation.Duration = baseDuration;
            // The name resolves to the TranslateTransform that SetStoryboardAnimationTarget
            // registers when it builds the group.
            leftAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormTranslateTransform);
            DoubleAnimation topAnimation = new DoubleAnimation();
            topAnimation.From = arg.StartPoint.Y;
            topAnimation.To = arg.EndPoint.Y;
            topAnimation.Duration = baseDuration;
            topAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormTranslateTransform);

            // Give the animation object setting
            Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(TranslateTransform.XProperty));
            Storyboard.SetTargetProperty(topAnimation, new PropertyPath(TranslateTransform.YProperty));
            TimeSpan duration = TimeSpan.FromSeconds(arg.GetOffsetX());

            // Register GroupTransform
            SetStoryboardAnimationTarget(window);

            // Zoom animation
            DoubleAnimation scaleXAnimation = new DoubleAnimation();
            scaleXAnimation.From = arg.Scale.From;
            scaleXAnimation.To = arg.Scale.To;
            scaleXAnimation.Duration = duration;
            scaleXAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            DoubleAnimation scaleYAnimation = new DoubleAnimation();
            scaleYAnimation.From = arg.Scale.From;
            scaleYAnimation.To = arg.Scale.To;
            scaleYAnimation.Duration = duration;
            scaleYAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameFormScaleTransform);
            Storyboard.SetTargetProperty(scaleXAnimation, new PropertyPath(ScaleTransform.ScaleXProperty));
            Storyboard.SetTargetProperty(scaleYAnimation, new PropertyPath(ScaleTransform.ScaleYProperty));
            // A centred origin keeps the scale about the middle while the translation shifts the
            // element.
            window.RenderTransformOrigin = new Point(0.5, 0.5);
            storyboard.Children.Add(topAnimation);
            storyboard.Children.Add(leftAnimation);
            storyboard.Children.Add(scaleXAnimation);
            storyboard.Children.Add(scaleYAnimation);
            return storyboard;
        }

        /// <summary>
        /// Get the expansion Storyboard
        /// </summary>
        public static Storyboard BuildExpandStoryboard(Window window)
        {
            // The target size is fixed at 870 by 600 and centred, whatever the window's current
            // size; width, height, Left and Top animate from their current values because no From
            // is set.
            double animDuration = 0.5;
            double moveDuration = 1;
            double currentWidth = 870;
            double currentHeight = 600;
            double screenHeight = SystemParameters.WorkArea.Size.Height;
            double screenWidth = SystemParameters.FullPrimaryScreenWidth;
            // On a 1920-wide screen with a 1040-high work area the target position is (525, 220).
            double left = (screenWidth - currentWidth) / 2;
            double top = (screenHeight - currentHeight) / 2;

            // Ratio of height to width
            double animPropotion = currentHeight / currentWidth;

            // The height animation lasts the width duration divided by the ratio
            TimeSpan duration = TimeSpan.FromSeconds(animDuration);
            // 600 / 870 is about 0.69, so the height takes about 0.725 s against 0.5 s for the
            // width, and the move takes 1 s.
            TimeSpan durationAnim = TimeSpan.FromSeconds(animDuration / animPropotion);
            TimeSpan durationMove = TimeSpan.FromSeconds(moveDuration);

            // Uses TargetNameForm without registering it, so the window must already carry that
            // name from another builder before this storyboard is begun.
            Storyboard storyboard = new Storyboard();

            // Set the animation of left change
            DoubleAnimation leftAnimation = new DoubleAnimation();
            leftAnimation.To = left;
            leftAnimation.Duration = durationMove;
            leftAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set the animation of top change
            DoubleAnimation topAnimation = new DoubleAnimation();
            topAnimation.To = top;
            topAnimation.Duration = durationMove;
            topAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set width
            DoubleAnimation widthAnimation = new DoubleAnimation();
            widthAnimation.To = currentWidth;
            widthAnimation.Duration = duration;
            widthAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set up the animation of height change
            DoubleAnimation heightAnimation = new DoubleAnimation();
            heightAnimation.To = currentHeight;
            heightAnimation.Duration = durationAnim;
            heightAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set the target properties of animation
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));
            Storyboard.SetTargetProperty(heightAnimation, new PropertyPath(FrameworkElement.HeightProperty));
            Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));
            Storyboard.SetTargetProperty(topAnimation, new PropertyPath(Window.TopProperty));
            storyboard.Children.Add(leftAnimation);
            storyboard.Children.Add(topAnimation);
            storyboard.Children.Add(widthAnimation);
            storyboard.Children.Add(heightAnimation);
            return storyboard;
        }

        /// <summary>
        /// Move the form towards the tray icon
        /// </summary>
        public static Storyboard ShrinkToCenter(Window window)
        {
            // Only Left and Top change: the window keeps its size while moving to where a
            // 50-pixel-wide copy of it would sit centred on the tray icon.
            window.RegisterName(WindowViewModel.TargetNameForm, window);
            double durationScale = 1;
            System.Drawing.Rectangle notifyIconArea = TrayIconLocator.GetIconBounds(WindowManager.Singleton.GetNotifyIcon());
            // The height-to-width ratio keeps the target box proportional; an 870 by 600 window
            // gives 50 by about 34.5.
            double heightScale = window.Height / window.Width;
            int scaleWidth = 50;
            double scaleHeight = scaleWidth * heightScale;
            // Icon width minus 50 is integer arithmetic, so the halving truncates: a 24-wide icon
            // at x 1800 gives 1800 - 13 = 1787. Top uses the double height, so a 24-high icon at y
            // 1040 gives about 1034.76.
            double left = notifyIconArea.Left + (notifyIconArea.Width - scaleWidth) / 2;
            double top = notifyIconArea.Top + (notifyIconArea.Height - scaleHeight) / 2;

            TimeSpan duration = TimeSpan.FromSeconds(durationScale);
            TimeSpan durationScaleHeight = duration;
            Storyboard storyboard = new Storyboard();

            // Set the animation of left change
            DoubleAnimation leftAnimation = new DoubleAnimation();
            // Starts from the window's current position, so each call begins wherever the window
            // is now.
            leftAnimation.From = window.Left;
            leftAnimation.To = left;
            leftAnimation.Duration = duration;
            leftAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set the animation of top change
            DoubleAnimation topAnimation = new DoubleAnimation();
            topAnimation.From = window.Top;
            topAnimation.To = top;
            topAnimation.Duration = durationScaleHeight;
            topAnimation.SetValue(Storyboard.TargetNameProperty, WindowViewModel.TargetNameForm);

            // Set the target properties of animation
            Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));
            Storyboard.SetTargetProperty(topAnimation, new PropertyPath(Window.TopProperty));

            storyboard.Children.Add(leftAnimation);
            storyboard.Children.Add(topAnimation);
            return storyboard;
        }

        /// <summary>
        /// Holds state between the two stages of the tray animations; CreateBallStoryboard fills
        /// every field before it subscribes OnAnimationCompleted.
        /// </summary>
        private sealed class AnimationRunner
        {
            public EventHandler completed;
            public GradientBrushSettings arg;
            public Window window;
            public DoubleAnimation leftAnimation;
            public DoubleAnimation topAnimation;
            public DoubleAnimation scaleXAnimation;
            public DoubleAnimation scaleYAnimation;

            /// <summary>
            /// Runs when the first stage ends and begins, as a new storyboard, the pair that stage
            /// left out.
            /// </summary>
            internal void OnAnimationCompleted(object sender, EventArgs e)
            {
                // Start the second stage of the animation
                Storyboard storyboardScale = new Storyboard();
                // The caller's callback goes on this second storyboard, so it marks the end of the
                // whole two-stage sequence.
                if (completed != null)
                {
                    storyboardScale.Completed += completed;
                }
                // Reversed means the scale has already run, so the move comes now.
                if (arg.GetIsReversed())
                {

                    // Set the transform center to (0, 0), so that the zoomed state is kept while moving.
                    window.RenderTransformOrigin = new Point(0, 0);
                    storyboardScale.Children.Add(leftAnimation);
                    storyboardScale.Children.Add(topAnimation);
                }
                else
                {

                    // Set the center to the middle of the form, so the zoom does not shift the form.
                    window.RenderTransformOrigin = new Point(0.5, 0.5);
                    storyboardScale.Children.Add(scaleXAnimation);
                    storyboardScale.Children.Add(scaleYAnimation);
                }
                // Begun against the window so that TargetNameForm and the scale transform name
                // resolve in its namescope; this storyboard keeps the default FillBehavior and
                // holds its end values.
                storyboardScale.Begin(window);
            }
        }
    }
}
