/*
 * Routes command-line messages to the console and, once an output log is configured, to a log
 * file. ConfigureLogSilent scans parsed commands for outputlog and silent options. A valid
 * outputlog path goes through SetOutputLog, which stores LogFilePath, turns on LogEnabled and
 * calls SetLogPath to build the appenders. LogInfo writes to the logger only while LogEnabled is
 * set, then hands off to ShowVerbose, which decides on console output from Silent and the error
 * flag. All state lives in static properties, so ConfigureLogSilent must run before logging if
 * file output is wanted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torritix.Obviria.Configuration;
using Torritix.Obviria.FrameworkCore;
using Torritix.Obviria.FrameworkCore.Utility;
using Torritix.Obviria.Logger;
using Torritix.Obviria.Logger.Appender;
using Torritix.Obviria.Logger.Filter;
using Torritix.Obviria.Logger.Layout;
using Torritix.RALTARIO.CLI.Utility;

namespace Torritix.RALTARIO.CLI.Log
{
    public class CliLog
    {
        private static readonly Func<LoggingEvent, string> CLILOG_PATTERN =
                                      loggingEvent => String.Concat(
                                          string.Format("[{0:yyyy-MM-dd HH:mm:ss}] : ", loggingEvent.Timestamp),
                                          loggingEvent.Message.SanitizeString().ObfuscateUserName(StateMonitorFactory.GetInstance()?.UserNames),
                                          " ",
                                          (loggingEvent.ExceptionObject?.ToString()).InsertNewlineIfStringNotNullOrEmpty(),
                                          (loggingEvent.ExceptionObject?.ToString()).SanitizeString()
                                      );

        public const string LOGEXTENSION = ".log";

        public static bool LogEnabled { get; set; }

        public static bool Silent { get; set; }

        public static string LogFilePath { get; set; }

        /// <summary>
        /// Fetched from LogManager on every access, so it uses whatever configuration SetLogPath
        /// last applied.
        /// </summary>
        public static ILog Logger
        {
            get { return LogManager.GetLogger(typeof(Program)); }
        }

        public static void SetLogPath()
        {
            var exeAssembly = typeof(Program).Assembly;


            // The debug appender passes only Debug events. The file appender passes Debug through
            // Fatal and overwrites the file on each configure, since AppendToFile is false.
            LogAppender[] logAppenders =
                {
                    new DebugAppender
                        {
                            Layout = new SimpleLayout(),
                            FilterList = {new LevelMatchFilter {LogLevelToMatch = LogLevel.Debug} }
                        },
                    new FileAppender()
                        {
                            File = LogFilePath,
                            AppendToFile = false,
                            LockingModel = new FileAppender.InterProcessLock(),
                            Layout = new PatternLayout(CLILOG_PATTERN)
                            {
                                IgnoresException = false
                            },
                            FilterList = {
                                             new LevelRangeFilter
                                                 {
                                                     LogLevelMax = LogLevel.Fatal,
                                                     LogLevelMin = LogLevel.Debug
                                                 }
                                         }
                        }
                };

            LogManager.Configure(exeAssembly, logAppenders);
        }

        public static void LogInfo(string message, bool isErrorMessage = false, bool newline = true)
        {
            if (LogEnabled)
            {
                // This is skipped until a valid outputlog path has been seen, so messages logged
                // before then never reach the file.
                Logger.Info(message);
            }

            // Console output is decided apart from LogEnabled, so a message can reach the console,
            // the file, both or neither.
            ShowVerbose(message, isErrorMessage: isErrorMessage, newline: newline);
        }

        public static void LogInfo(
            string message,
            Exception exception,
            bool isErrorMessage = false,
            bool newline = true)
        {
            if (LogEnabled)
            {
                // The exception overload is used only when there is one, so a null exception falls
                // back to a message-only entry.
                if (exception != null)
                {
                    Logger.Info(message, exception);
                }
                else
                {
                    Logger.Info(message);
                }
            }

            ShowVerbose(message, exception, isErrorMessage, newline);
        }
        public static void ShowVerbose(
            string message,
            Exception exception = null,
            bool isErrorMessage = false,
            bool newline = true)
        {
            // Error messages ignore Silent. With an exception, only its Message is added after " :
            // ", so "Copy failed" with "Access denied" prints "Copy failed : Access denied".
            if (isErrorMessage)
            {
                Program.SendMessageToConsole(exception == null ? message : message + " : " + exception.Message, newline: newline);
            }
            else
            {
                if (!Silent)
                {
                    Program.SendMessageToConsole(message, newline: newline);
                }
            }
        }

        public static void LogDebug(string message, Exception exception = null)
        {
        }

        public static void ConfigureLogSilent(List<CommandInfo> commands)
        {
            foreach (CommandInfo item in commands)
            {
                Dictionary<string, string> commandOptions = item.CommandOption;
                if (commandOptions != null)
                {
                    // Keys are expected to carry one leading switch character, which Substring(1)
                    // drops, so "-OutputLog" matches. An empty key would throw here.
                    bool logFlagExist = commandOptions.Any(x => x.Key.Substring(1).Equals("outputlog", StringComparison.OrdinalIgnoreCase));
                    bool silentFlagExist = commandOptions.Any(x => x.Key.Substring(1).Equals("silent", StringComparison.InvariantCultureIgnoreCase));
                    if (logFlagExist)
                    {
                        // If several commands carry outputlog, each valid path reconfigures
                        // logging in turn, and the last one wins.
                        string filePath = commandOptions.FirstOrDefault(x => x.Key.Substring(1).Equals("outputlog", StringComparison.InvariantCultureIgnoreCase)).Value;
                        SetOutputLog(logFlagExist, filePath);
                    }

                    if (silentFlagExist)
                    {
                        // Silent is only ever set to true here, never cleared.
                        Silent = silentFlagExist;
                    }
                }
            }
        }

        private static void SetOutputLog(bool isOutPutlogEnabled, string filePath)
        {
            string logFilePath;
            //validate if file name is valid
            if (FilePathUtility.ValidateFilePath(filePath, out logFilePath, false, LOGEXTENSION, true, true) == FilePathUtility.PathValidationResult.Success)
            {
                LogFilePath = logFilePath;
                LogEnabled = isOutPutlogEnabled;
                SetLogPath();
            }
            else
            {
                Program.SendMessageToConsole("Invalid file format provided for output log", true);
            }
        }      
    }
}
