using HelpFormatting;

namespace CommandLineHelp
{
	public class HelpTextBuilder
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetHelpText<TOptions>(CommandLine.ParserResult<TOptions> result)
		{
			HelpTextFormatter formatter = new HelpTextFormatter
			{
				AutoHelp = false,
				AutoVersion = false,
				Heading = CommandLine.Text.HeadingInfo.Default,
				Copyright = CommandLine.Text.CopyrightInfo.Default,
				AdditionalNewLineAfterOption = true,
				AddDashesToOption = true
			};
			return formatter.BuildHelp(result);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetUsageText<TOptions>(int width = 80)
		{
			HelpTextFormatter formatter = new HelpTextFormatter
			{
				AutoHelp = false,
				AutoVersion = false,
				Heading = CommandLine.Text.HeadingInfo.Default,
				Copyright = CommandLine.Text.CopyrightInfo.Default,
				AdditionalNewLineAfterOption = true,
				AddDashesToOption = true
			};
			// The width defaults to 80 columns and is passed to the formatter unchanged.
			return formatter.BuildUsage<TOptions>(width);
		}
	}
}
