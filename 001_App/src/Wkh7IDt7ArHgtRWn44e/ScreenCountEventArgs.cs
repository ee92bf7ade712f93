using System;

namespace Wkh7IDt7ArHgtRWn44e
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
