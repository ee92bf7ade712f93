/*
 * Hosts content in a templated control that pans on left-button drag and zooms with the wheel
 * around the pointer. Once loaded, it finds a ZoomAndPanPanel and a ScrollViewer by name in its
 * visual tree and keeps them in fields. It then hooks the scroll viewer's preview mouse events,
 * and both handlers change the panel's Scale and Offset directly. Dependency properties gate
 * panning and zooming, bound the scale, and set whether the scroll viewer scrolls its content and
 * whether a background grid behind the panel's children shows. Both handlers read pointer
 * positions through GetPositionControl, so pan and zoom share one coordinate space.
 */
#pragma warning disable 1591,0162,0219

using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using ZoomPanPanels;

namespace App.ZoomControl {
    public class ZoomControl2 : ContentControl {
        /// <summary>
        /// Defaults: zoom and move on, scale between 0.1 and 10, scroll bar shown; the style key
        /// override makes the control use a style keyed on its own type.
        /// </summary>
        static ZoomControl2()
        {
            Bootstrap.Bootstrapper.PeygaVszQ70Ud();
            CanZoomProperty = DependencyProperty.Register(
                ResourceStrings.StringTable.dlkG5CVw4QA(32028), typeof(bool),
                typeof(ZoomControl2), new PropertyMetadata(true)) ;
            CanMoveProperty = DependencyProperty.Register(
                ResourceStrings.StringTable.dlkG5CVw4QA(32046), typeof(bool),
                typeof(ZoomControl2), new PropertyMetadata(true)) ;
            MinScaleProperty = DependencyProperty.Register(
                ResourceStrings.StringTable.dlkG5CVw4QA(32064), typeof(double),
                typeof(ZoomControl2), new PropertyMetadata(.1)) ;
            MaxScaleProperty = DependencyProperty.Register(
                ResourceStrings.StringTable.dlkG5CVw4QA(32084), typeof(double),
                typeof(ZoomControl2), new PropertyMetadata(10.0)) ;
            ShowScrollBarProperty = DependencyProperty.Register(
                ResourceStrings.StringTable.dlkG5CVw4QA(32104), typeof(bool),
                typeof(ZoomControl2), new PropertyMetadata(true, OnShowScrollBarChanged)) ;
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomControl2),
                                                     new FrameworkPropertyMetadata(typeof(ZoomControl2))) ;
        }

        public ZoomControl2()
        {
            Bootstrap.Bootstrapper.PeygaVszQ70Ud();
            this.Loaded += OnLoaded;
        }

        public double MinScale
        {
            get { return (double)GetValue(MinScaleProperty) ; }
            set { SetValue(MinScaleProperty, value) ; }
        }

        public double MaxScale
        {
            get { return (double)GetValue(MaxScaleProperty) ; }
            set { SetValue(MaxScaleProperty, value) ; }
        }

        public bool CanZoom
        {
            get { return (bool)GetValue(CanZoomProperty) ; }
            set { SetValue(CanZoomProperty, value) ; }
        }

        public bool CanMove
        {
            get { return (bool)GetValue(CanMoveProperty) ; }
            set { SetValue(CanMoveProperty, value) ; }
        }

        public bool ShowScrollBar
        {
            get { return (bool)GetValue(ShowScrollBarProperty) ; }
            set { SetValue(ShowScrollBarProperty, value) ; }
        }

        public static readonly DependencyProperty CanZoomProperty ;
        public static readonly DependencyProperty CanMoveProperty ;
        public static readonly DependencyProperty MinScaleProperty ;
        public static readonly DependencyProperty MaxScaleProperty ;
        public static readonly DependencyProperty ShowScrollBarProperty ;

        /// <summary>
        /// Before loading, the panel field is null and UpdateBackground does nothing; OnLoaded
        /// applies the current value later.
        /// </summary>
        public static void OnShowScrollBarChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZoomControl2 control = d as ZoomControl2 ;
            if (control != null)
            {
                bool show = (bool)e.NewValue ;
                control.UpdateBackground(show) ;
            }
        }
        /// <summary>
        /// ZIndex -1 draws the grid beneath the panel's other children; its size is bound to
        /// properties of this control.
        /// </summary>
        private Grid CreateBackground()
        {
            Grid grid = new Grid()
                     {
                         Name = ResourceStrings.StringTable.dlkG5CVw4QA(31808),
                     } ;
            Panel.SetZIndex(grid, -1) ;
            grid.SetBinding(WidthProperty, new Binding()
                                        {
                                            Path = new PropertyPath(
                                                ResourceStrings.StringTable.dlkG5CVw4QA(31840)
                                            ),
                                            Source = this
                                        }) ;
            grid.SetBinding(HeightProperty, new Binding()
                                         {
                                             Path = new PropertyPath(
                                                 ResourceStrings.StringTable.dlkG5CVw4QA(31866)
                                             ),
                                             Source = this
                                         }) ;
            return grid ;
        }
        /// <summary>
        /// Acts only when the panel exists and has a child. If the first child is not the named
        /// background, a new one is inserted at index 0, so later calls reuse it instead of adding
        /// another.
        /// </summary>
        private void UpdateBackground(bool show)
        {
            if (zoomableCanvas == null)
            {
                return ;
            }

            if (zoomableCanvas.Children.Count > 0)
            {
                var background = zoomableCanvas.Children[0] as FrameworkElement ;
                if (background == null || background.Name != ResourceStrings.StringTable.dlkG5CVw4QA(31808))
                {
                    background = CreateBackground() ;
                    zoomableCanvas.Children.Insert(0, background) ;
                }

                background.Visibility = show ? Visibility.Visible : Visibility.Collapsed ;
            }
        }

        private ZoomAndPanPanel zoomableCanvas ;
        private ScrollViewer zoomablesScrollViewer ;
        private Point lastMousePosition ;

        protected virtual IInputElement GetPositionControl()
        {
            return this ;
        }

        /// <summary>
        /// Depth-first, pre-order search of descendants (not parent itself) for the first T whose
        /// Name equals name, or any T when name is null or empty; returns null when none matches.
        /// </summary>
        public static T FindVisualChild<T>(
            DependencyObject parent,
            string name) where T : FrameworkElement
        {
            for (var i = 0 ; i <= VisualTreeHelper.GetChildrenCount(parent) - 1 ; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i) ;
                if (child is T && ((T)child).Name == name |
                    string.IsNullOrEmpty(name))
                {
                    return (T)child ;
                }

                var found = FindVisualChild<T>(child, name) ;
                if (found != null)
                {
                    return found ;
                }
            }

            return default ;
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!CanMove)
            {
                return ;
            }

            // Left-button moves starting on a scroll bar thumb or repeat button are left to the
            // scroll bar and do not pan; lastMousePosition is not updated for them.
            if (e.LeftButton == MouseButtonState.Pressed && e.Source == zoomablesScrollViewer)
            {
                if (e.OriginalSource is Thumb || e.OriginalSource is RepeatButton)
                {
                    return ;
                }
            }

            // The position is recorded on every move, so the first drag step measures from the
            // last hover point. Dragging 10 pixels right lowers Offset.X by 10, so the content
            // follows the pointer.
            var position = e.GetPosition(GetPositionControl()) ;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                zoomableCanvas.Offset -= (position - lastMousePosition) ;
            }

            lastMousePosition = position ;
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!CanZoom)
            {
                return ;
            }

            // A wheel over a Rectangle inside the scroll viewer is consumed without zooming.
            if (e.Source == zoomablesScrollViewer && e.OriginalSource is Rectangle)
            {
                e.Handled = true ;
                return ;
            }

            // Each 120-unit notch scales by the cube root of 2 (about 1.26), so three notches
            // double or halve. A step reaching or passing either bound is swallowed, not clamped,
            // so the scale stays strictly inside.
            double factor = Math.Pow(2, e.Delta / 3.0 / 120) ;
            var newScale = zoomableCanvas.Scale * factor ;
            if (newScale >= MaxScale || newScale <= MinScale)
            {
                e.Handled = true ;
                return ;
            }

            zoomableCanvas.Scale = newScale ;
            var position = (Vector)e.GetPosition(GetPositionControl()) ;
            // Keeps the content point under the pointer fixed: Offset (0,0), pointer (100,100),
            // factor 2 gives Offset (100,100), and that point, now at 200 in scaled content, is
            // drawn at 200 - 100 = 100.
            zoomableCanvas.Offset =
                (Point)((Vector)(zoomableCanvas.Offset + position) * factor - position) ;

            e.Handled = true ;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            zoomableCanvas = FindVisualChild<ZoomAndPanPanel>(
                this, ResourceStrings.StringTable.dlkG5CVw4QA(34330)
            ) ;
            // Without the named panel, no handlers are attached and the control stays inert.
            if (zoomableCanvas == null)
            {
                return ;
            }

            zoomablesScrollViewer =
                FindVisualChild<ScrollViewer>(this, ResourceStrings.StringTable.dlkG5CVw4QA(34364)) ;
            zoomablesScrollViewer.PreviewMouseMove += OnPreviewMouseMove ;
            zoomablesScrollViewer.PreviewMouseWheel += OnPreviewMouseWheel ;
            zoomablesScrollViewer.CanContentScroll = ShowScrollBar ;
            UpdateBackground(ShowScrollBar) ;
        }
    }
}
