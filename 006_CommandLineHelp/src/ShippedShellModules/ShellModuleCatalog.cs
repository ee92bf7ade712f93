using System;
using System.Collections.Generic;
using System.IO;

namespace ShippedShellModules
{
    /// <summary>
    /// The shell modules shipped beside the helper (the Explorer extension, Shell.dll).
    /// </summary>
    public class ShellModuleCatalog
    {
        private static readonly ShellModuleCatalog instance = new ShellModuleCatalog();

        public static ShellModuleCatalog GetInstance() => instance;

        public ShellModuleCatalog GetCatalog() => this;

        public IEnumerable<Module> GetModules()
        {
            yield return new Module(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell.dll"));
        }

        public class Module
        {
            private readonly string file;

            public Module(string file)
            {
                this.file = file;
            }

            public string bqdWPV1udxt() => file;

            /// <summary>
            /// A module can be registered only when its file is there.
            /// </summary>
            public bool IsFilePresent() => File.Exists(file);
        }
    }
}
