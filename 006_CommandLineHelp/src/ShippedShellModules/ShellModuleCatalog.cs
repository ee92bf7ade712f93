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

        public static ShellModuleCatalog uU4WK5ZK2TI() => instance;

        public ShellModuleCatalog LtWWR37o66i() => this;

        public IEnumerable<Module> bsmWWyuF39e()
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
            public bool LwNWPMxCxlB() => File.Exists(file);
        }
    }
}
