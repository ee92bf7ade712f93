using System;

namespace DisplayChangeTracking
{
    public class ScreenCountEventArgs : EventArgs
    {
        private readonly int screenCount;

        public ScreenCountEventArgs(int screenCount)
        {
            this.screenCount = screenCount;
        }

        public int GetScreenCount()
        {
            return screenCount;
        }
    }
}
