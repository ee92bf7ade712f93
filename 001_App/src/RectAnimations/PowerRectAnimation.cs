/*
 * Animates a WPF Rect by interpolating its left, top, width and height from a start rect to an end
 * rect. Progress is raised to a power, so with the default exponent of 2 the motion starts slowly
 * and speeds up. From or To, when unset, fall back to the origin and destination values the
 * animation system passes in.
 */
namespace RectAnimations
{
    #region Usings

    using System;
    using System.Windows;
    using System.Windows.Media.Animation;

    #endregion

    public class PowerRectAnimation : RectAnimationBase
    {
        public static readonly DependencyProperty FromProperty = DependencyProperty.Register(
            nameof(From),
            typeof(Rect?),
            typeof(PowerRectAnimation),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ToProperty = DependencyProperty.Register(
            nameof(To),
            typeof(Rect?),
            typeof(PowerRectAnimation),
            new PropertyMetadata(null));

        /// <summary>
        /// A null Power means an exponent of 2.
        /// </summary>
        public static readonly DependencyProperty PowerProperty = DependencyProperty.Register(
            nameof(Power),
            typeof(double?),
            typeof(PowerRectAnimation),
            new PropertyMetadata(null));

        public Rect? From
        {
            get { return (Rect?)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public Rect? To
        {
            get { return (Rect?)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        public double? Power
        {
            get { return (double?)GetValue(PowerProperty); }
            set { SetValue(PowerProperty, value); }
        }

        protected override Rect GetCurrentValueCore(Rect defaultOriginValue, Rect defaultDestinationValue, AnimationClock animationClock)
        {
            Rect f = From ?? defaultOriginValue;
            Rect t = To ?? defaultDestinationValue;
            double dl = t.Left - f.Left;
            double dt = t.Top - f.Top;
            double dw = t.Width - f.Width;
            double dh = t.Height - f.Height;

            double pow = Power ?? 2;

            // Example: at progress 0.5 with power 2, cp is 0.25, so a left edge moving from 0 to
            // 100 sits at 25.
            double cp = Math.Pow(animationClock.CurrentProgress.Value, pow);

            // With a positive power, progress 0 yields f and progress 1 yields t exactly.
            return new Rect(dl * cp + f.Left, dt * cp + f.Top, dw * cp + f.Width, dh * cp + f.Height);
        }

        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning relies on this returning a new instance of this exact type.
            return new PowerRectAnimation();
        }
    }
}
