using Microsoft.Win32;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Animation;
using MessageEnums;

namespace Dialogs2
{
    public partial class MessageBoxHelper
    {
        #region ShowOK

        /// <summary>
        /// Displays a message box that has Yes and No buttons and a question icon with the "please select" caption.
        /// </summary>
        /// <returns>Returns the selected MessageBoxResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult ShowPleaseSelect(string messageBoxText)
        {
            // The caption is resolved at each call, so a language change takes effect on the next
            // box. The question icon also selects the Question system sound.
            string caption = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.messPleaseSelect);
            return Raw(null, messageBoxText, caption, MessageBoxButton.YesNo, MessageIcon.Question,
                MessageBoxResult.None, MessageBoxOptions.None, null);

        }

        /// <summary>
        /// Displays a OK message box that has an OK button and an warning icon.
        /// </summary>
        /// <returns>Returns the selected MessageBoxResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult ShowWarning(string messageBoxText)
        {
            // The warning icon also makes PlaySound use the Exclamation sound.
            string caption = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.messWarningTitle);
            return Raw(null, messageBoxText, caption, MessageBoxButton.OK, MessageIcon.Warning, MessageBoxResult.None,
                MessageBoxOptions.None, null);

        }



        /// <summary>
        /// Displays a OK message box that has an OK button and an information icon.
        /// </summary>
        /// <returns>Returns the selected MessageBoxResult</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult ShowInfo(string messageBoxText)
        {
            // The information icon makes PlaySound use the Asterisk sound.
            string caption = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.messDefaultTitle);
            return Raw(null, messageBoxText, caption, MessageBoxButton.OK, MessageIcon.Information,
                MessageBoxResult.None, MessageBoxOptions.None, null);

        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult ShowError(string messageBoxText)
        {
            // The error icon makes PlaySound use the Hand sound. There is one OK button, so the
            // result is whatever the box reports when it closes.
            string caption = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.messErrorTitle);
            return Raw(null, messageBoxText, caption, MessageBoxButton.OK, MessageIcon.Error, MessageBoxResult.None,
                MessageBoxOptions.None, null);

        }
        #endregion
        #region Overloads
        /// <summary>
        /// Displays a information message box that has an OK button and an information icon.
        /// The caption is left empty.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <returns>Returns a OK MessageBoxResult </returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText)
        {
            // An empty caption leaves the window title blank.
            return Raw(null, messageBoxText, "", MessageBoxButton.OK, MessageIcon.Information,
                MessageBoxResult.None, MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box that has an OK button and an information icon.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <returns>Returns a OK MessageBoxResult </returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Raw(null, messageBoxText, caption, MessageBoxButton.OK, MessageIcon.Information,
                MessageBoxResult.None, MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box that has an OK button and an information icon.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <returns>Returns a OK MessageBoxResult </returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return Raw(owner, messageBoxText, "", MessageBoxButton.OK, MessageIcon.Information, MessageBoxResult.None,
                MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Raw(null, messageBoxText, caption, button, MessageIcon.Information, MessageBoxResult.None,
                MessageBoxOptions.None, null);
        }



        /// <summary>
        /// Displays a message box that has an OK button and the given icon.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Returns a OK MessageBoxResult </returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageIcon icon)
        {
            return Raw(null, messageBoxText, caption, MessageBoxButton.OK, icon, MessageBoxResult.None,
                MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box that has an OK button and an information icon.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <returns>Returns a OK MessageBoxResult </returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return Raw(owner, messageBoxText, caption, MessageBoxButton.OK, MessageIcon.Information, MessageBoxResult.None,
                MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon)
        {
            return Raw(null, messageBoxText, caption, button, icon, MessageBoxResult.None, MessageBoxOptions.None, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
           MessageIcon icon, string te)
        {
            // te is passed through as errorInfo to the message box view model; every other
            // overload passes null.
            return Raw(null, messageBoxText, caption, button, icon, MessageBoxResult.None, MessageBoxOptions.None, te);
        }


        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return Raw(owner, messageBoxText, caption, button, MessageIcon.Information, MessageBoxResult.None,
                MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon, MessageBoxResult defaultResult)
        {
            return Raw(null, messageBoxText, caption, button, icon, defaultResult, MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon)
        {
            return Raw(owner, messageBoxText, caption, button, icon, MessageBoxResult.None, MessageBoxOptions.None, null);
        }

        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // Options that include DefaultDesktopOnly or ServiceNotification throw
            // NotImplementedException once the call reaches the UI thread.
            return Raw(null, messageBoxText, caption, button, icon, defaultResult, options, null);
        }
        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon, MessageBoxResult defaultResult)
        {
            return Raw(owner, messageBoxText, caption, button, icon, defaultResult, MessageBoxOptions.None, null);
        }
        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // This is the only public overload that passes every setting through unchanged.
            return Raw(owner, messageBoxText, caption, button, icon, defaultResult, options, null);
        }
        #endregion

        #region ShowCore
        /// <summary>
        /// Displays a information message box.
        /// </summary>
        /// <param name="messageBoxText">The message box to display. This is a required parameter.</param>
        /// <param name="caption">The title of the message box. This is a required parameter.</param>
        /// <param name="button">Sets the buttons used by the message box</param>
        /// <param name="icon">Sets the icon displayed in the message box</param>
        /// <returns>Retuns selected MessageBoxResult Enum</returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static MessageBoxResult Raw(Window owner, string messageBoxText, string caption = "",
            MessageBoxButton button = MessageBoxButton.OK, MessageIcon icon = MessageIcon.Information,
            MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None,
            string errorInfo = null)
        {
            // None is returned only if the dispatcher or the window returns it.
            var result = System.Windows.MessageBoxResult.None;

            if (Application.Current != null)
            {
                // Dispatcher.Invoke runs the dialog on the UI thread and blocks the caller until
                // it closes, so this may be called from a worker thread and still returns the
                // user's choice.
                result = Application.Current.Dispatcher.Invoke(() => MessageBoxEx_Raw(SetOwner, owner, messageBoxText, caption,
                    button, icon, defaultResult, options, errorInfo));
            }
            else
            {
                // With no WPF Application the window is built on the calling thread, which then
                // has to be able to host a WPF window.
                result = MessageBoxEx_Raw(SetOwner, owner, messageBoxText, caption,
                    button, icon, defaultResult, options, errorInfo);
            }

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static MessageBoxResult MessageBoxEx_Raw(Action<Window, Window> setOwner, Window owner, string messageBoxText, string caption,
            MessageBoxButton button, MessageIcon icon,
            MessageBoxResult defaultResult, MessageBoxOptions options, string errorInfo)
        {
            #region check options, it is not supported
            // DefaultDesktopOnly and ServiceNotification are refused before any window is created
            // or any sound is played, so a call with either flag has no visible effect and throws.
            if ((options & MessageBoxOptions.DefaultDesktopOnly) == MessageBoxOptions.DefaultDesktopOnly)
            {
                throw new NotImplementedException();
            }
            if ((options & MessageBoxOptions.ServiceNotification) == MessageBoxOptions.ServiceNotification)
            {
                throw new NotImplementedException();
            }
            #endregion

            var window = new MessageDialogs.MessageBoxWindow();
            // Kept off the taskbar; with an owner the box stays with the owning window.
            window.ShowInTaskbar = false;

            window.Title = caption;

            if (setOwner != null)
            { setOwner(window, owner); }

            // The sound plays before the window is shown; the icon chooses it, as PlaySound maps
            // it.
            PlaySound(icon);
            // The view model gets the window as well as the texts, buttons, default result,
            // options and errorInfo; the result is read back from this view model after the window
            // closes.
            window.DataContext = new MessageBoxViewModels.MessageBoxViewModel(window, caption, messageBoxText, button, icon,
                defaultResult, options, errorInfo);
            WindowManagement.WindowManager.ShowModal(window);
            // Reads the outcome from the view model attached above, so DataContext must be set
            // before this line.
            return window.ViewModel.GetResult();
        }
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowToast(string text)
        {
            // The default toast lasts 2 seconds with the information icon.
            ShowToast(text, 2);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowToast(string text, double durationSeconds)
        {
            ShowToast(null, text, durationSeconds, MessageIcon.Information);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowToast(string text, MessageIcon icon)
        {
            // Same 2 second default as the text-only overload, but with the given icon.
            ShowToast(null, text, 2, icon);
        }


        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowToast(Window owner, string text, double durationSeconds, MessageIcon icon)
        {
            // The same dispatcher rule as Raw applies: the toast is marshalled to the UI thread
            // when an Application exists, and otherwise runs on the calling thread.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(() => ShowToast_Raw(SetOwner, owner, text, null, durationSeconds, true, icon));
            }
            else
            {
                ShowToast_Raw(SetOwner, owner, text, null, durationSeconds, true, icon);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowToast_Raw(Action<Window, Window> setOwner, Window owner, string text, string caption, double durationSeconds, bool waitTillClosed,
            MessageIcon icon)
        {
            // The toast gets its display time in seconds when it is created. The caption and
            // waitTillClosed values passed in are not used here.
            var window = new ToastWindows.ToastWindow(durationSeconds);
            if (setOwner != null)
            { setOwner(window, owner); }
            window.DataContext = new ToastModels.ToastViewModel(text, icon);
            // ShowDialog blocks until the toast closes, so every ShowToast overload holds its
            // caller, and the UI thread through Dispatcher.Invoke, for about durationSeconds.
            window.ShowDialog();
        }


        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult ShowUpdateMessage(string updateMessage, MessageBoxButton vbYesNo)
        {
            // The caption is resolved from the localized updateInfo string at each call, so it
            // follows the current UI language.
            string caption = App.Text.StringExtensions.ResolveText(Localization2.UiStrings.updateInfo);
            // The button set comes from the caller, so it is not forced to Yes/No. The icon is
            // always Information with no default result and no options.
            return ShowSimpleMessage(updateMessage, caption, vbYesNo, MessageIcon.Information, MessageBoxResult.None, MessageBoxOptions.None);
        }


        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static MessageBoxResult ShowSimpleMessage(string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon = MessageIcon.Information, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None)
        {

            var result = System.Windows.MessageBoxResult.None;
            if (Application.Current != null)
            {
                // The same blocking Invoke pattern as Raw, so the chosen button is returned to
                // callers on any thread.
                result = System.Windows.Application.Current.Dispatcher.Invoke(() => ShowSimpleMessage_Raw(messageBoxText, caption, button, icon, defaultResult, options));
            }
            else
            {
                result = ShowSimpleMessage_Raw(messageBoxText, caption, button, icon, defaultResult, options);
            }
            return result;
        }


        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.MessageBoxResult ShowSimpleMessage_Raw(string messageBoxText, string caption, MessageBoxButton button,
            MessageIcon icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            #region check options, it is not supported
            if ((options & MessageBoxOptions.DefaultDesktopOnly) == MessageBoxOptions.DefaultDesktopOnly)
            {
                throw new NotImplementedException();
            }
            if ((options & MessageBoxOptions.ServiceNotification) == MessageBoxOptions.ServiceNotification)
            {
                throw new NotImplementedException();
            }
            #endregion
            // Unlike MessageBoxEx_Raw, this path never calls SetOwner and plays no sound, so the
            // window has no owner and keeps the startup position it was given.
            var donateWazWin = new MessageWindows.SimpleMessageWindow();
            donateWazWin.ShowInTaskbar = false;
            donateWazWin.Title = caption;
            // The view model gets the window so it can close it and report the result read back
            // below. There is no errorInfo on this path.
            donateWazWin.DataContext = new SimpleMessageModels.SimpleMessageViewModel(donateWazWin, caption, messageBoxText,
              button, icon, defaultResult, options);
            WindowManagement.WindowManager.ShowModal(donateWazWin);
            return donateWazWin.ViewModel.GetResult();
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static void PlaySound(MessageIcon icon)
        {
            // Each icon maps to the matching Windows system sound: Error plays Hand, Warning plays
            // Exclamation, Question plays Question and Information plays Asterisk. Any other value
            // falls back to the plain Beep.
            switch (icon)
            {
                case MessageIcon.Error:
                    System.Media.SystemSounds.Hand.Play();
                    break;
                case MessageIcon.Warning:
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
                case MessageIcon.Question:
                    System.Media.SystemSounds.Question.Play();
                    break;
                case MessageIcon.Information:
                    System.Media.SystemSounds.Asterisk.Play();
                    break;
                default:
                    System.Media.SystemSounds.Beep.Play();
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetOwner(Window window1, Window owner)
        {
            // Centre on the screen by default; this is replaced with CenterOwner only when an
            // owner is actually assigned below.
            window1.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (Application.Current != null)
            {
                if (owner == null)
                {
                    // With no owner given, the active window of this application is preferred,
                    // then the main window. Both lookups need Application.Current; without it the
                    // owner stays as passed, which may be null.
                    owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
                }
                if (owner == null)
                {
                    owner = Application.Current.MainWindow;
                }
                if (owner != null)
                {
                    IntPtr hOwner = WindowManagement.WindowManager.GetWindowHandle(owner);
                    // If the owner has no window handle yet, return before the Owner is assigned,
                    // so the box keeps no owner and opens centred on the screen.
                    if (hOwner == IntPtr.Zero) return;
                    ForegroundWindowing.ForegroundHelper.BringToForeground(hOwner);
                }
            }
            // Reached only when the handle check passed or no owner was found. A null owner leaves
            // the box with no owner and centred on the screen.
            window1.Owner = owner;

            if (window1.Owner != null)
            {
                window1.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }



        #endregion

    }
}
