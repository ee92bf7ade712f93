using System;
using System.Linq;
using Arguments;
using CommandLine;
using CommandLineHelp;
using ExceptionHandling;
using MessageBus;
using Newtonsoft.Json;
using ReportingApp;
using ResourceStrings;
using ShellIntegration;

namespace CyneBex.Cmd
{
    public class Program
    {
        /// <summary>
        /// Runs one request: the options (or the help text when they do not parse), then, for a
        /// request from the main program, the reply with its RequestId on the channel it waits on; a
        /// step that throws is reported in the reply, so the main program is not left waiting.
        /// </summary>
        public static void Main(string[] args)
        {
            GlobalExceptionHandler.RegisterHandlers();
            var result = ArgumentReader.ReadOptions(args, out RegistryCommandBuilder command);
            result.WithNotParsed(errors => Console.WriteLine(HelpTextBuilder.GetHelpText(result)));
            result.WithParsed(options =>
            {
                bool success;
                try
                {
                    success = ContextMenuHandler.Execute(options);
                }
                catch (Exception e)
                {
                    Reporter.AddError(e.Message);
                    success = false;
                }
                if (command != null)
                {
                    var errors = Reporter.GetErrors();
                    var response = new ServerResponse(command.GetRequestId(), success && errors.Count == 0, errors.Select(error => new CheckResult(ItemKind.Error, error)).ToList());
                    Broker.SendMessage(StringTable.GetString(24810), JsonConvert.SerializeObject(response));
                }
            });
        }
    }
}
