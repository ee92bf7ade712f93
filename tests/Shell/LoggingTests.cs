using System.IO;
using FileLogging;
using Xunit;

namespace Tests.Shell
{
    public class LoggingTests
    {
        [Fact]
        public void FileLoggerAppendsMarkedLines()
        {
            var path = Path.GetTempFileName();
            try
            {
                var logger = new FileLogger(path);
                logger.Error("broken");
                logger.Move("plain");

                var lines = File.ReadAllLines(path);
                Assert.Equal(2, lines.Length);
                Assert.EndsWith(" [E] broken", lines[0]);
                Assert.EndsWith(" plain", lines[1]);
                Assert.DoesNotContain("[E]", lines[1]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
