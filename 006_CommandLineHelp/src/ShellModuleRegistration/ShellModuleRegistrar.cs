using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using LoggingApp;

namespace ShellModuleRegistration
{
    /// <summary>
    /// COM registration of a shell module (a .NET assembly, registered as RegAsm /codebase does).
    /// </summary>
    public class ShellModuleRegistrar
    {
        public static bool SetComRegistration(string file, bool register, bool codeBase)
        {
            try
            {
                var services = new RegistrationServices();
                Assembly assembly = Assembly.LoadFrom(file);
                return register ? services.RegisterAssembly(assembly, codeBase ? AssemblyRegistrationFlags.SetCodeBase : AssemblyRegistrationFlags.None) : services.UnregisterAssembly(assembly);
            }
            catch (Exception e)
            {
                Logger.LogSafely(file + " " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Registers the module again when its file is there; false when it is missing.
        /// </summary>
        public static bool xXFJVDQ5lve(string file)
        {
            return File.Exists(file) && SetComRegistration(file, true, true);
        }
    }
}
