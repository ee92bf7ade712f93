/*
 * Keeps a static table of shell menu and overlay handlers, found by MEF in the assembly holding
 * DirectoryShellHandler and keyed by identifier, and writes or removes their COM registration. The
 * per-id, per-overlay and bulk methods all lead to RegisterHandler and UnregisterHandler, which
 * turn any exception into a false result. Overlay methods match a handler's ReadIconState against
 * an icon kind and consult the ActionCatalog overlay list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Composition.Hosting;
using Bootstrap;
using ComRegistration;
using DirectoryMenu;
using Model.Named;
using Overlays.Core;
using RegistryHelpers;
using DebugSupport;
using CyneBex.Common;
using ShellHandlerBase = ShellMenuBase.ShellMenuExtension;
using ActionKind = OverlayIconLibrary.IconId;

namespace ShellHandlers
{
    public static class HandlerRegistry
    {
        /// <summary>
        /// Read once when the class initializes; every install check, registration and
        /// uninstall-name lookup below uses this category.
        /// </summary>
        private static RegistrationCategory registrationCategory = Bootstrapper.ProcessorArchitecture;
        /// <summary>
        /// Identifier-to-handler table, filled only by the static constructor and fixed for the
        /// life of the process.
        /// </summary>
        static Dictionary<Guid, INamedItem> handlers = new Dictionary<Guid, INamedItem>();
        static HandlerRegistry()
        {
            var catalog = new AssemblyCatalog(typeof(DirectoryShellHandler).Assembly);
            var container = new CompositionContainer(catalog);

            // Each handler is built lazily on Value, so an export whose construction throws is
            // skipped by the catch below rather than stopping discovery.
            var exports = container.GetExports<INamedItem>();
            foreach (var exp in exports)
            {
                INamedItem handler = null;
                try
                {
                    handler = exp.Value;
                }
                catch (Exception)
                {
                    continue;
                }
                // Duplicate identifiers do not fail: a later export overwrites an earlier one, so
                // the last handler with an id wins.
                var key = handler.GetIdentifier();
                if (!handlers.Keys.Contains(key))
                {
                    handlers.Add(key, null);
                }
                handlers[key] = handler;
            }
        }
        public static void ShowErrorMessage(string message)
        {
            if (DebugSettings.IsThisDebug())
            {
                // The box appears only in a debug build and only when the logger loaded from the
                // combined path reports its limit reached; a null logger falls to the false
                // default.
                if (ObjectStore.Load<Logger>(System.IO.Path.Combine(AppPaths.ExecutablePath, ResourceStrings.StringLookup.GetString(42214), ResourceStrings.StringLookup.GetString(42230)), true)?.HasReachLimit() ?? false)
                {
                    MessageBox.Show(message, "Icon Handler");
                }
            }
        }

        public static bool IsHandlerInstalled(Guid CLSID)
        {
            var registration = ComRegistrar.ReadClassInfo(CLSID, registrationCategory);
            return registration != null && registration.GetIsEnabled();
        }

        /// <summary>
        /// Registers the handler found under this id and returns the registration outcome; an
        /// unknown id returns false without touching the registry.
        /// </summary>
        public static bool IsRegisteredById(Guid CLSID)
        {
            Guid _CLSID = CLSID;
            if (handlers.Keys.Contains(_CLSID))
            {
                return RegisterHandler(handlers[_CLSID]);
            }
            return false;
        }

        /// <summary>
        /// Same lookup as above, but returns the outcome of removing the registration.
        /// </summary>
        public static bool IsUnregisteredById(Guid CLSID)
        {
            Guid _CLSID = CLSID;
            if (handlers.Keys.Contains(_CLSID))
            {
                return UnregisterHandler(handlers[_CLSID]);
            }
            return false;
        }

        /// <summary>
        /// Writes the class entry, then the COM type entry; any exception, access denial included,
        /// is caught and reported as false.
        /// </summary>
        internal static bool RegisterHandler(INamedItem handler)
        {
            bool result = true;
            try
            {
                ComRegistrar.RegisterClass(handler, registrationCategory, true);
                ComRegistrar.RegisterComType(handler, registrationCategory);
            }
            catch(UnauthorizedAccessException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Removes the class key before the COM type entry, with the same failure handling.
        /// </summary>
        internal static bool UnregisterHandler(INamedItem handler)
        {
            bool result = true;
            try
            {
                ComRegistrar.RemoveClassKey(handler, registrationCategory);
                ComRegistrar.UnregisterComType(handler, registrationCategory);
            }
            catch (UnauthorizedAccessException)
            {
                result = false;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the first overlay handler, in dictionary enumeration order, whose ReadIconState
        /// equals the requested kind, or null; non-overlay handlers fail the type test.
        /// </summary>
        static INamedItem GetHandler(ActionKind overlayIconType)
        {
            foreach (var h in handlers)
            {
                var handler = h.Value;
                if (handler is OverlayHandlerBase && (handler as OverlayHandlerBase).ReadIconState() == overlayIconType)
                {
                    return h.Value;
                }
            }
            return null;

        }

        public static bool IsOverlayRegistered(ActionKind overlayIconType)
        {
            var handler = GetHandler(overlayIconType);
            if (handler == null)
            {
                return false;
            }
            return IsHandlerInstalled(handler.GetIdentifier());
        }

        public static bool SetOverlayRegistered(ActionKind overlayIconType, bool refreshRequired = true)
        {
            bool result = false;
            var h = GetHandler(overlayIconType);

            // Before registering, the matching catalog entry is marked active and the catalog
            // saved, so the stored setting is written whether or not registration then succeeds.
            if (refreshRequired)
            {
                var refreshs = ActionCatalog.GetIconOverlayIcons();
                var refresh = refreshs.FirstOrDefault(item => item.GetIconOverlayType() == overlayIconType);
                if (refresh != null)
                {
                    refresh.SetActive(true);
                    ActionCatalog.SaveIconOverlayIcons(refreshs);
                }
                result = RegisterHandler(h);
            }
            else
            {
                result = UnregisterHandler(h);
            }
            return result;
        }

        public static string[] GetHandlerNames()
        {
            return RegistryLookup.GetUninstallKeyNames(registrationCategory);
        }

        /// <summary>
        /// Individual register or unregister results are discarded; the method always returns true.
        /// </summary>
        public static bool SetAllOverlayHandlers(bool refreshRequired = true)
        {
            var overlays = ActionCatalog.GetIconOverlayIcons();
            if (refreshRequired)
            {
                // Only enabled overlays are registered; for removal the filter is skipped, so
                // every catalog overlay is unregistered, enabled or not.
                overlays = overlays.Where(item => item.IsEnabled()).ToList();
            }
            foreach (var handler in handlers)
            {
                if (handler.Value is OverlayHandlerBase baseIconOverlayHandler && overlays.FirstOrDefault(IconOverlay => IconOverlay.GetIconOverlayType() == baseIconOverlayHandler.ReadIconState()) != null)
                {
                    if (refreshRequired)
                    {
                        RegisterHandler(handler.Value);
                    }
                    else
                    {
                        UnregisterHandler(handler.Value);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Registers or removes every discovered handler derived from ShellMenuExtension, such as
        /// the folder, drive, file and .lnk handlers; results are ignored.
        /// </summary>
        public static void SetShortcutHandlers(bool refreshRequired = true)
        {
            foreach (var h in handlers)
            {
                if (h.Value is ShellHandlerBase)
                {
                    if (refreshRequired)
                    {
                        RegisterHandler(h.Value);
                    }
                    else
                    {
                        UnregisterHandler(h.Value);
                    }
                }
            }

        }
    }
}
