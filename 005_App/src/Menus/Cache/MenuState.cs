using CyneBex.Common;

namespace Menus.Cache
{
    /// <summary>
    /// The template tree the menus were last built from; cleared so the next menu rereads it.
    /// </summary>
    public static class MenuState
    {
        private static ItemNode activeProfile;

        public static ItemNode ActiveProfile() => activeProfile;

        public static void SetActiveProfile(ItemNode value) => activeProfile = value;

        public static void ClearMenuItems() => activeProfile = null;
    }
}
