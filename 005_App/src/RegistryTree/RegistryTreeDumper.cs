/*
 * Keeps an in-memory registry of VirtualRegistryKey roots, one for each hive and view, fills it
 * from an indented text format and writes it back out in that same format. LoadTree parses lines
 * into keys and values under the roots of one view, OpenBaseKey hands those roots to callers
 * through IRegistryAccessor, and DumpView walks them recursively to produce sorted text. The
 * dictionary built in the constructor is the only shared state, and loading, opening and dumping
 * all work on the roots held in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using VirtualRegistry;
using App.Registry;
using Microsoft.Win32;
using Interop.RegistryProviders;

namespace RegistryTree
{
    public class RegistryTreeDumper : IRegistryAccessor
    {

        /// <summary>
        /// Keyed by view, then hive.
        /// </summary>
        private readonly Dictionary<Tuple<RegistryView, RegistryHive>, VirtualRegistryKey> registryTree;

        public RegistryTreeDumper()
        {
            registryTree = new Dictionary<Tuple<RegistryView, RegistryHive>, VirtualRegistryKey>();
            foreach(var h in new Tuple<RegistryHive, string>[]{
                Tuple.Create(RegistryHive.CurrentUser, nameof(RegistryHive.CurrentUser)),
                Tuple.Create(RegistryHive.LocalMachine, nameof(RegistryHive.LocalMachine)),
                Tuple.Create(RegistryHive.ClassesRoot, nameof(RegistryHive.ClassesRoot)),
                Tuple.Create(RegistryHive.Users, nameof(RegistryHive.Users)),
                Tuple.Create(RegistryHive.PerformanceData, nameof(RegistryHive.PerformanceData)),
                Tuple.Create(RegistryHive.CurrentConfig, nameof(RegistryHive.CurrentConfig)),
            })
            {
                // Each RegistryView value gets its own new root for each of the six hives, so the
                // views never share keys and lookups miss only for a hive outside the list.
                foreach(var v in Enum.GetValues(typeof(RegistryView)).OfType<RegistryView>())
                {
                    registryTree.Add(Tuple.Create(v, h.Item1), new VirtualRegistryKey(v, h.Item2));
                }
            }
        }

        public IRegistryKeyHandle OpenBaseKey(RegistryHive hive, RegistryView view)
        {
            var key = registryTree.Where(kv => kv.Key.Item1 == view && kv.Key.Item2 == hive).Select(kvp => kvp.Value).FirstOrDefault();
            // Null is reached only for a hive outside the six above or a view that is not a
            // defined enum value.
            if(key == null)
            {
                throw new InvalidOperationException($"No registry key for {view} view and {hive}");
            }
            return key;
        }

        public void LoadTree(RegistryView view, string contents)
        {
            var initialSpaceRex = new Regex("^(\\s+)");
            int GetInitialSpaceCount(string text)
            {
                var spaceMatch = initialSpaceRex.Match(text);
                return spaceMatch.Success ? spaceMatch.Groups[1].Length : 0;
            }
            var stack = new Stack<IRegistryKeyHandle>();
            int regLine = 0;
            foreach (string line in contents.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
            {
                regLine++;
                // Blank lines are skipped, including the empty lines that DumpView emits.
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }
                int spaceStart = GetInitialSpaceCount(line);
                // Each nesting level is exactly three leading whitespace characters; for example,
                // six spaces gives depth 2, meaning the line belongs to the second key on the
                // stack.
                if (spaceStart % 3 != 0)
                {
                    throw new InvalidOperationException($"Illegal number of initial spaces in registry line {regLine + 1}: {spaceStart}");
                }
                int depth = spaceStart / 3;
                // Popping back down to depth leaves the parent of this line on top; a line that
                // skips a level makes depth exceed the count and reaches the final throw.
                while (depth < stack.Count)
                {
                    stack.Pop();
                }
                if (depth == 0)
                {
                    // A top-level line must exactly equal the Name of one of this view's roots,
                    // trailing whitespace included.
                    var rootKey = registryTree.Where(kvp => kvp.Key.Item1 == view).Select(kvp => kvp.Value).FirstOrDefault(rk => rk.Name == line);
                    if (rootKey == null)
                    {
                        throw new InvalidOperationException($"Can not find registry hive at line {regLine + 1} {line}");
                    }
                    stack.Push(rootKey);
                }
                else if (depth == stack.Count)
                {
                    // Matches name="value" lines, where the name holds no equals sign or quote and
                    // the value holds no quote; any other line becomes a subkey name.
                    var regex = new Regex("^([^=\"]+)=\\\"([^\\\"]*)\\\"");
                    var match = regex.Match(line.TrimStart());
                    if (match.Success)
                    {
                        var newName = match.Groups[1].Value;
                        // An @ name stands for the default value, which is stored under the empty
                        // name.
                        newName = newName == "@" ? string.Empty : newName;
                        var newValue = match.Groups[2].Value;
                        stack.Peek().SetValue(newName, newValue);
                    }
                    else
                    {
                        var name = line.TrimStart();
                        // The new subkey is pushed so that the following deeper lines land inside
                        // it.
                        stack.Push(stack.Peek().CreateSubKey(name));
                    }
                }
                else
                {
                    throw new InvalidOperationException($"Something went wrong at line {regLine + 1}");
                }
            }
        }

        private static string GetSubKeyProperties(IRegistryKeyHandle key, int depth)
        {
            string indent = new string(' ', depth * 3);
            // Empty value names are written as @, the reverse of the mapping in LoadTree.
            var namesWithValues = key.GetValueNames().Select(v => $"{indent}{(string.IsNullOrEmpty(v) ? "@" : v)}=\"{key.GetValue(v)}\"");

            // Each subkey line is followed by its own content at depth + 1; a subkey with nothing
            // below it leaves an empty line.
            var subKeys = key.GetSubKeyNames().OrderBy(sk => sk).Select(sk => $"{indent}{sk}{Environment.NewLine}{GetSubKeyProperties(key.OpenSubKey(sk), depth + 1)}");

            // Values come first, sorted as whole lines, then subkeys sorted by name.
            return string.Join(Environment.NewLine, namesWithValues.OrderBy(s => s).Concat(subKeys));
        }

        public string DumpView(RegistryView view)
        {
            string tree = string.Empty;
            foreach (var rootKeyEntry in registryTree.Where(rk => rk.Key.Item1 == view).OrderBy(k => k.Value.Name))
            {
                var rootKeyName = rootKeyEntry.Value.Name;
                var subTree = GetSubKeyProperties(rootKeyEntry.Value, 1);
                // Roots with no values or subkeys are left out; Trim then removes the final
                // separating newlines.
                if (!string.IsNullOrEmpty(subTree))
                {
                    tree += $"{rootKeyName}{Environment.NewLine}";
                    tree += $"{subTree}{Environment.NewLine}";
                    tree += $"{Environment.NewLine}";
                }
            }
            return tree.Trim();
        }

    }
}
