using System.Windows;
using System.Windows.Media.Animation;

namespace TrayIconInterop
{
    /// <summary>
    /// A double animation eased by progress raised to Power (2 when unset), as PowerRectAnimation.
    /// </summary>
    public class PowerDoubleAnimation : DoubleAnimationBase
    {
        public static readonly DependencyProperty FromProperty = DependencyProperty.Register(nameof(From), typeof(double?), typeof(PowerDoubleAnimation), new PropertyMetadata(null));

        public static readonly DependencyProperty ToProperty = DependencyProperty.Register(nameof(To), typeof(double?), typeof(PowerDoubleAnimation), new PropertyMetadata(null));

        public static readonly DependencyProperty PowerProperty = DependencyProperty.Register(nameof(Power), typeof(double?), typeof(PowerDoubleAnimation), new PropertyMetadata(null));

        public double? From
        {
            get { return (double?)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public double? To
        {
            get { return (double?)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        public double? Power
        {
            get { return (double?)GetValue(PowerProperty); }
            set { SetValue(PowerProperty, value); }
        }

        protected override double GetCurrentValueCore(double defaultOriginValue, double defaultDestinationValue, AnimationClock animationClock)
        {
            double from = From ?? defaultOriginValue;
            double to = To ?? defaultDestinationValue;
            return from + (to - from) * Math.Pow(animationClock.CurrentProgress.Value, Power ?? 2);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new PowerDoubleAnimation();
        }
    }
}
