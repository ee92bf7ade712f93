/*
 * Subscribes once to a language-change message; each message reloads settings, reapplies the
 * Portuguese or English registry renames by current culture, and clears cached menu items. Rename
 * failures are only logged, so the menu clear still runs.
 */
using CyneBex.Common;
using Menus.Cache;
using System;
using System.Runtime.CompilerServices;

namespace Bootstrap
{
    public class Bootstrapper
    {
        /// <summary>
        /// Follows the operating system's bitness, so a 32-bit process on 64-bit Windows still gets
        /// _64BIT.
        /// </summary>
        public static RegistrationCategory ProcessorArchitecture = Environment.Is64BitOperatingSystem ? RegistrationCategory._64BIT : RegistrationCategory._32BIT;
        static bool CHANGED = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SynchronizeRename()
        {
            try
            {
                if(Host.CurrentCulture.FullCultureName().IsPortuguese())
                {
                    RegeditRename._pt();
                }
                else
                {
                    RegeditRename._eng();
                }
            }
            catch(Exception ex)
            {
                ErrorLogger.SaveException(ex, "SynchronizeRename");
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            // The flag stops repeat calls from subscribing again and running the handler twice per
            // message.
            if(CHANGED)
            {
                return;
            }
            MessageBus.Broker.Subscribe("RenameForLanguageChanged", (item) =>
            {
                Host.ReadSettings();
                SynchronizeRename();
                MenuState.ClearMenuItems();
            }, false);
            CHANGED = true;
        }
    }
}
