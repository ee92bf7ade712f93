using CommandLine;
using CommandLine.Text;

namespace HelpFormatting
{
    /// <summary>
    /// The package's HelpText, filled from a parse result or from the option type alone.
    /// </summary>
    public class HelpTextFormatter : HelpText
    {
        public string BuildHelp<TOptions>(ParserResult<TOptions> result)
        {
            DefaultParsingErrorsHandler(result, this);
            AddOptions(result);
            return ToString();
        }

        public string BuildUsage<TOptions>(int width)
        {
            MaximumDisplayWidth = width;
            AddOptions(new Parser(with => with.HelpWriter = null).ParseArguments<TOptions>(new string[0]));
            return ToString();
        }
    }
}
