using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace ZoomControls {
    /// <summary>
    /// Pan and zoom only take effect while isPanAndZoomEnabled is set, and nothing in this class
    /// sets it, so both mouse handlers return early until it is.
    /// </summary>
    public class ZoomPanControl : ZoomAndPanPanel {
        private double zoomMin = 0.01;
        private double zoomMax = 100;
        private bool isPanAndZoomEnabled;
        private bool isLazyLoaded;

        public ZoomPanControl() {
            zoomMin = 0.01;
            zoomMax = 100;

            Loaded += OnLoaded;
        }

        /// <summary>
        /// The extra grid is added only when isLazyLoaded is true; it sits behind other children
        /// (ZIndex -1) and tracks this control's actual size through bindings.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e) {
            if(isLazyLoaded) {
                var zIndependentGrid = new Grid { Name = "zindependent" };
                Panel.SetZIndex(zIndependentGrid, -1);
                zIndependentGrid.SetBinding(WidthProperty, new Binding {
                    Path = new PropertyPath("ActualWidth"),
                    Source = this
                });
                zIndependentGrid.SetBinding(HeightProperty, new Binding {
                    Path = new PropertyPath("ActualHeight"),
                    Source = this
                });

                Children.Add(zIndependentGrid);
            }
        }

        /// <summary>
        /// Clamps after the base call: a request at or beyond a limit is replaced by that limit,
        /// e.g. 0.005 becomes 0.01 and 250 becomes 100.
        /// </summary>
        protected override void ScaleOverride(double newvalue) {
            base.ScaleOverride(newvalue);

            if(newvalue <= zoomMin) Scale = zoomMin;
            if(newvalue >= zoomMax) Scale = zoomMax;
        }

        private Point _panStart;

        protected override void OnPreviewMouseMove(MouseEventArgs e) {
            if(!isPanAndZoomEnabled) return;

            // Positions are taken relative to the window, so the pan delta between two moves does
            // not depend on this control's own transform.
            var p = e.GetPosition(GetWindow());
            if(e.LeftButton == MouseButtonState.Pressed && !(e.OriginalSource is Thumb)) {
                // capture the mouse so we can't loose the focus
                // notice that is kinda oversimplyfied
                CaptureMouse();
                // just calculate relative offset
                Offset = Offset - (p - _panStart);
                // tell others that dude is handled this event
                e.Handled = true;
            } else {
                // Any move without the left button, or over a Thumb, releases capture; _panStart
                // is still updated so the next drag starts from the current point.
                ReleaseMouseCapture();
            }
            // remember last position
            _panStart = p;
        }

        private IInputElement GetWindow() => Window.GetWindow(this);

        /// <summary>
        /// Each 120-unit wheel notch multiplies Scale by 2^(1/3), about 1.26, so three notches
        /// double it. Scale is changed before the bounds check, so the clamp in ScaleOverride still
        /// applies.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e) {
            if(!isPanAndZoomEnabled) return;

            // calculate delta multiplyer
            var d = Math.Pow(2, e.Delta / 3.0 / 120.0);
            // apply it to the Scale
            Scale *= d;

            // if we are out of bounds ... exit
            if(Scale <= zoomMin || Scale >= zoomMax) return;

            // calc the origin in 2 vector and the offset
            var origin = (Vector)e.GetPosition(GetWindow());
            // calc new offset like this
            // take the old offset and reduce the position vector by the ratio of the scale change
            // theory says: new_origin - new_origin / ratio + old_offset / ratio = old_origin
            Offset = (Point)((Vector)(Offset + origin) * d - origin);

            // tell others that dude is handled this event
            e.Handled = true;
        }
    }
}
