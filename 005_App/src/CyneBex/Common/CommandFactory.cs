using System.Collections.Generic;
using System.Linq;

namespace CyneBex.Common
{
    public static class CommandFactory
    {
        public static ShellCommand CreateActionCommand(IEnumerable<string> paths, ActionKind kind, string name)
        {
            return new ShellCommand { Command = "Action", Paths = paths.ToList(), Kind = kind, Name = name };
        }

        public static ShellCommand CreateTemplateCommand(IEnumerable<string> paths, string source, string name)
        {
            return new ShellCommand { Command = "Template", Paths = paths.ToList(), Source = source, Name = name };
        }

        public static ShellCommand CreateOpenFolderCommand(IEnumerable<string> paths)
        {
            return new ShellCommand { Command = "OpenFolder", Paths = paths.ToList() };
        }
    }
}
