/*
 * Configures log4net once, when LogHelper is first used, to append lines of date, thread, level
 * and message to log.txt in GlobalMemory.AppStartPath, and exposes the resulting logger as Log.
 */
using GlobalParams;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using System.IO;

namespace LogFileHelper
{
    /// <summary>
    /// The program's logger: log4net writing to log.txt in the program's folder.
    /// </summary>
    public static class LogHelper
    {
        public static readonly ILog Log;

        static LogHelper()
        {
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %message%newline");
            FileAppender appender = new FileAppender();
            appender.File = Path.Combine(GlobalMemory.AppStartPath, "log.txt");
            appender.Layout = layout;
            // log4net applies File and Layout only on ActivateOptions, so this call must follow
            // them.
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);
            Log = LogManager.GetLogger(typeof(LogHelper));
        }
    }
}
