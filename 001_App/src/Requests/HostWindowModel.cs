using System.Windows;

namespace Requests
{
    /// <summary>
    /// Holds the state of a hosting window
    /// </summary>
    public class HostWindowModel
    {
        /// <summary>
        /// Plain state holder. No setter validates its value or updates a window, so these fields
        /// change only through the calls below.
        /// </summary>
        private string mCaption;
        /// <summary>
        /// The owner may be null until a caller sets one.
        /// </summary>
        private Window mOwnerWindow;
        /// <summary>
        /// Visibility and closing are separate flags; neither setter checks or changes the other.
        /// </summary>
        private bool mIsVisible;
        private bool mIsClosing;
        /// <summary>
        /// The target is an untyped object that this class only stores.
        /// </summary>
        private object mTarget;

        /// <summary>
        /// Gets the caption
        /// </summary>
        public string GetCaption()
        {
            return this.mCaption;
        }

        /// <summary>
        /// Sets the caption
        /// </summary>
        public void SetCaption(string caption)
        {
            this.mCaption = caption;
        }

        /// <summary>
        /// Gets the owner window
        /// </summary>
        public Window GetOwnerWindow()
        {
            return this.mOwnerWindow;
        }

        /// <summary>
        /// Sets the owner window
        /// </summary>
        public void SetOwnerWindow(Window ownerWindow)
        {
            this.mOwnerWindow = ownerWindow;
        }

        /// <summary>
        /// Gets whether the window is visible
        /// </summary>
        public bool GetIsVisible()
        {
            return this.mIsVisible;
        }

        /// <summary>
        /// Sets whether the window is visible
        /// </summary>
        public void SetIsVisible(bool isVisible)
        {
            this.mIsVisible = isVisible;
        }

        /// <summary>
        /// Gets whether the window is closing
        /// </summary>
        public bool GetIsClosing()
        {
            return this.mIsClosing;
        }

        /// <summary>
        /// Sets whether the window is closing
        /// </summary>
        public void SetIsClosing(bool isClosing)
        {
            this.mIsClosing = isClosing;
        }

        /// <summary>
        /// Target object of the window
        /// </summary>
        public object Target
        {
            get
            {
                return this.mTarget;
            }
            set
            {
                this.mTarget = value;
            }
        }
    }
}
