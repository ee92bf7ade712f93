/*
 * Places the tesMove button at WindowAnimator.StartOffset when the window is built, then plays
 * WindowAnimator's move-and-scale animations on it when the in and out buttons are clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

using WindowAnimations;
using System.Runtime.CompilerServices;

namespace MoveButtonDemo
{
    public partial class MoveButtonWindow : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MoveButtonWindow()
        {
            InitializeComponent();
            Canvas.SetLeft(tesMove, WindowAnimator.StartOffset.X);
            Canvas.SetTop(tesMove, WindowAnimator.StartOffset.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMoveInClick(object sender, RoutedEventArgs e)
        {
            Button button = tesMove;
            WindowAnimator.MoveAndScaleIn(button).Begin(button);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMoveOutClick(object sender, RoutedEventArgs e)
        {
            Button button = tesMove;
            // Anchors the render transform at the button's top-left corner before the out
            // animation starts, so any scaling it applies shrinks toward that corner.
            button.RenderTransformOrigin = new Point(0, 0);
            WindowAnimator.MoveAndScaleOut(button).Begin(button);
        }
    }
}
