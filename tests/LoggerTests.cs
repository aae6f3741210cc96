using System;
using System.IO;
using Torritix.Obviria.Logger;
using Torritix.Obviria.Logger.Appender;
using Torritix.Obviria.Logger.Filter;
using Torritix.Obviria.Logger.Layout;
using Xunit;

namespace Torritix.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void FileAppenderWritesEachLineThroughAndFiltersByLevel()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            File.WriteAllText(path, "old content");
            LogManager.Configure(typeof(LoggerTests).Assembly, new LogAppender[]
            {
                new FileAppender
                {
                    File = path,
                    AppendToFile = false,
                    Layout = new PatternLayout(e => e.Level + ":" + e.Message),
                    FilterList = { new LevelRangeFilter { LogLevelMin = LogLevel.Info, LogLevelMax = LogLevel.Error } }
                }
            });
            var log = LogManager.GetLogger(typeof(LoggerTests));
            log.Debug("hidden");
            log.Info("first");
            log.Fatal("hidden too");
            Assert.Equal("Info:first" + Environment.NewLine, File.ReadAllText(path));
            log.Error("second");
            LogManager.Configure(typeof(LoggerTests).Assembly, null);
            Assert.Equal("Info:first" + Environment.NewLine + "Error:second" + Environment.NewLine, File.ReadAllText(path));
            File.Delete(path);
        }
    }
}
