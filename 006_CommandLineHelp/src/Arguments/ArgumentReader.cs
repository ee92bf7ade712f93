using System;
using System.Linq;
using System.Text.RegularExpressions;
using CommandLine;
using CyneBex.Cmd;
using Newtonsoft.Json;
using ShellIntegration;

namespace Arguments
{
    public class ArgumentReader
    {
        /// <summary>
        /// The arguments as one command-line text; null stands for this process's own.
        /// </summary>
        public static string GetArguments(string[] args)
        {
            args = args ?? Environment.GetCommandLineArgs().Skip(1).ToArray();
            return string.Join(" ", args.Select(arg => arg.Contains(" ") ? "\"" + arg + "\"" : arg));
        }

        /// <summary>
        /// Plain options are parsed as they are. Anything else is an encoded request: the JSON of
        /// a RegistryCommandBuilder from the main program (its names are the option names; its
        /// CmdType is one more item to install, with CmdLine as its data), or that text encoded
        /// once more with "&amp;pid=" by RestartHelper's elevated relaunch. A word that does not decode
        /// to either is answered like an unknown option, with the help text.
        /// </summary>
        public static ParserResult<CyneBexOption> ReadOptions(string[] args, out RegistryCommandBuilder command)
        {
            command = null;
            string text = GetArguments(args);
            if (text.Length == 0 || text[0] == '-')
            {
                return ContextMenuHandler.ParseOptions(args);
            }
            RegistryCommandBuilder request;
            try
            {
                while (text[0] != '-' && text[0] != '{')
                {
                    text = Regex.Replace(ArgumentEncoder.Decode(text), "&pid=-?\\d+$", "");
                }
                request = text[0] == '{' ? JsonConvert.DeserializeObject<RegistryCommandBuilder>(text) : null;
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is IndexOutOfRangeException)
            {
                return ContextMenuHandler.ParseOptions(new[] { "--help" });
            }
            if (text[0] == '-')
            {
                return ContextMenuHandler.ParseOptions(Regex.Matches(text, "\"[^\"]*\"|\\S+").Cast<Match>().Select(match => match.Value.Trim('"')).ToArray());
            }
            string json = text;
            command = request;
            return ContextMenuHandler.ParseOptions(new string[0]).WithParsed(options =>
            {
                JsonConvert.PopulateObject(json, options, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                if (request.GetCmdType() != null)
                {
                    options.Install = options.Install.Concat(new[] { request.GetCmdType() });
                    options.Data = options.Data.Concat(new[] { request.GetCmdLine() });
                }
            });
        }
    }
}
