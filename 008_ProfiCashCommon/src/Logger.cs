using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace ProfiCash.Common
{
    /// <summary>
    /// Named logger over NLog. Without an NLog configuration beside the program, the file targets
    /// "logfile" (Profi cash.log) and "updater" (Profi cash Update.log, for the logger "Updater")
    /// are set up in the program folder; UpdateFileTargetFilePath moves a target's file into
    /// another folder. The user set by setUser is written on every line.
    /// </summary>
    public class Logger
    {
        private const string UserItem = "user";
        private const string DefaultLayout = "${longdate} ${level:uppercase=true} [${gdc:item=user}] ${logger}: ${message}${onexception:${newline}${exception:format=tostring}}";

        private readonly NLog.Logger log;

        static Logger()
        {
            if (LogManager.Configuration == null)
            {
                LogManager.Configuration = CreateDefaultConfiguration();
            }
        }

        private Logger(NLog.Logger log)
        {
            this.log = log;
        }

        public static Logger Get(Type type) => new Logger(LogManager.GetLogger(type.FullName));

        public static Logger Get<T>() => Get(typeof(T));

        public static Logger Get(string name) => new Logger(LogManager.GetLogger(name));

        /// <summary>
        /// Puts the file of the file target named targetName into folder, keeping its file name.
        /// An unknown target or an empty folder changes nothing.
        /// </summary>
        public static void UpdateFileTargetFilePath(string targetName, string folder)
        {
            var target = LogManager.Configuration?.FindTargetByName<FileTarget>(targetName);
            if (target == null || string.IsNullOrEmpty(folder))
            {
                return;
            }

            var fileName = Path.GetFileName(target.FileName.Render(LogEventInfo.CreateNullEvent()));
            target.FileName = Path.Combine(folder.Trim(), fileName);
            LogManager.ReconfigExistingLoggers();
        }

        public void setUser(string user) => GlobalDiagnosticsContext.Set(UserItem, user);

        public void Trace(string message) => log.Trace(message);

        public void Debug(string message) => log.Debug(message);

        public void Debug(string message, Exception exception) => log.Debug(exception, message);

        public void Info(string message) => log.Info(message);

        public void Info(Exception exception) => log.Info(exception, exception.Message);

        public void Warn(string message) => log.Warn(message);

        public void Warn(string message, Exception exception) => log.Warn(exception, message);

        public void Warn(string message, params object[] args) => log.Warn(message, args);

        public void Error(string message) => log.Error(message);

        public void Error(string message, Exception exception) => log.Error(exception, message);

        public void Error(Exception exception) => log.Error(exception, exception.Message);

        public void Fatal(string message) => log.Fatal(message);

        public void Fatal(Exception exception) => log.Fatal(exception, exception.Message);

        private static LoggingConfiguration CreateDefaultConfiguration()
        {
            var programFolder = Path.GetDirectoryName(PathUtils.ApplicationPath);
            var config = new LoggingConfiguration();

            var logfile = new FileTarget("logfile")
            {
                FileName = Path.Combine(programFolder, "Profi cash.log"),
                Layout = DefaultLayout,
                Encoding = Encodings.LocalEncoding
            };
            var updater = new FileTarget("updater")
            {
                FileName = Path.Combine(programFolder, Path.GetFileName(Updater.Constants.LogFile)),
                Layout = DefaultLayout,
                Encoding = Encodings.LocalEncoding
            };
            config.AddTarget(logfile);
            config.AddTarget(updater);

            config.AddRule(LogLevel.Trace, LogLevel.Fatal, updater, "Updater", true);
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, logfile, "*");
            return config;
        }
    }
}
