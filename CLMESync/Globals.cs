/*
 * Holds the shared logger and the data folder, both set by the static constructor on first use of
 * the class, which also sets up NLog to write a daily-archived log file in that folder.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using System;

namespace CLMESync
{
    public static class Globals
    {
        public static Logger Logger;
        public static string RootFolderCLME;
        static Globals()
        {
            Logger = LogManager.GetCurrentClassLogger();
            // ApplicationData is the roaming profile folder; the app's files live in its CLM
            // Explorer subfolder.
            RootFolderCLME = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CLM Explorer";
            InitNLOG();
        }
        private static void InitNLOG()
        {
            try {
                var config = new LoggingConfiguration();
                var logfile = new FileTarget();

                // Each entry is date, level and message, with the full exception added on a new
                // line when one was logged.
                logfile.Layout = "${longdate} - ${level:uppercase=true}: ${message}${onexception:${newline}EXCEPTION\\: ${exception:format=ToString}}";
                logfile.FileName = @"${specialfolder:ApplicationData}\CLM Explorer\SyncLog.log";
                logfile.KeepFileOpen = false;
                // Log files are archived once a day into numbered Debug files, and the 30 newest
                // are kept.
                logfile.ArchiveFileName = @"${specialfolder:ApplicationData}\CLM Explorer\Debug_${shortdate}.{##}.log";
                logfile.ArchiveNumbering = ArchiveNumberingMode.Sequence;
                logfile.ArchiveEvery = FileArchivePeriod.Day;
                logfile.MaxArchiveFiles = 30;

                config.AddTarget("file", logfile);
                config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, logfile));
                // Assigning Configuration reconfigures loggers obtained earlier, so the Logger
                // created above also writes to this file.
                LogManager.Configuration = config;
            } catch(Exception ex)
            {
                Logger.Error(ex);
            }
            
        }
    }



}
