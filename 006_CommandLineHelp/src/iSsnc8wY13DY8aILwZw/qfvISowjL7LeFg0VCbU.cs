using System;
using System.Collections.Generic;
using System.IO;

namespace iSsnc8wY13DY8aILwZw
{
    /// <summary>
    /// The shell modules shipped beside the helper (the Explorer extension, Shell.dll).
    /// </summary>
    public class qfvISowjL7LeFg0VCbU
    {
        private static readonly qfvISowjL7LeFg0VCbU instance = new qfvISowjL7LeFg0VCbU();

        public static qfvISowjL7LeFg0VCbU uU4WK5ZK2TI() => instance;

        public qfvISowjL7LeFg0VCbU LtWWR37o66i() => this;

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
