/*
 * Lets a bound attached flag set the dialog result of the window that hosts an element. A change
 * finds that window and assigns the new value to DialogResult; if that assignment throws, the
 * window is closed instead.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace WindowDialog
{
    public static class CloseWindowBehavior
    {
        /// <summary>
        /// Defaults to null, so assigning true or false the first time triggers the callback.
        /// </summary>
        public static readonly DependencyProperty CloseWindowProperty = DependencyProperty.RegisterAttached(ResourceStrings.StringTable.dlkG5CVw4QA(39612), typeof(bool?), typeof(CloseWindowBehavior), new PropertyMetadata(null, OnCloseWindowChanged));

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCloseWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = Window.GetWindow(d);
            if (window != null)
            {
                try
                {
                    if (e.NewValue == null)
                    {
                        return;
                    }
                    window.DialogResult = e.NewValue as bool?;
                }
                catch (Exception)
                {
                    // DialogResult throws when the window was not shown with ShowDialog, so
                    // closing directly is the fallback.
                    window.Close();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetCloseWindow(DependencyObject sender)
        {
            return (bool)sender.GetValue(CloseWindowProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCloseWindow(DependencyObject sender, bool value)
        {
            sender.SetValue(CloseWindowProperty, value);
        }
    }
}
