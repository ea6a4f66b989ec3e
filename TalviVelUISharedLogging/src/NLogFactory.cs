/*
 * Builds an NLog configuration from the "Logging" config section and wraps the resulting NLog
 * logger in an NLogLogger. The section yields a LogSettings, from which one UTF-8 file target is
 * made, optionally with daily numbered archives. A rule sending every level at or above the
 * minimum to that target is added only when logging is enabled. Each call replaces NLog's global
 * configuration, so the latest call decides where all output goes.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

using LogLevel = TalviVel.UI.Shared.Logging.LogLevel;

namespace TalviVel.UI.Shared.Logging
{
	public class NLogFactory
	{
		private const string LOGGING_WEB_CONFIG_SECTION_NAME = "Logging";
		private const string LOG_FILE_EXTENTION = ".log";
		private const string ARCHIVE_PATH = "Archive";
		/// <summary>
		/// With sequence numbering, NLog replaces {#####} with a five-digit archive number, for
		/// example Client.00003.log.
		/// </summary>
		private const string ARCHIVE_FILE_EXTENTION = ".{#####}.log";
		private const int MAXIMUM_ARCHIVE_FILES = 31;

		public ILog CreateNLogLogger(string logFileName)
		{
			// validation
			if (string.IsNullOrEmpty(logFileName))
			{
				throw new ArgumentException("logFileName");
			}

			// create a NLog configuration
			NLog.Config.LoggingConfiguration config = new NLog.Config.LoggingConfiguration();

			// find the logging configuration
			LogSettings logSettings = this.LoadLogSettings();
			// GetSection returns null when the section is missing; no target or rule is then
			// added, so messages are dropped.
			if (logSettings != null)
			{
				var fileLogger = this.CreateFileLogger(logSettings, logFileName);
				config.AddTarget("FileTarget", fileLogger);

				// the LoggingConfiguration defines a collection of Rules
				// we want to log all levels, from the configured minimum level
				if (logSettings.Enabled)
				{
					var logLevel = this.ConvertLogLevel(logSettings.MinLevel);
					var rule = new LoggingRule("*", logLevel, fileLogger);
					config.LoggingRules.Add(rule);
				}
			}

			// Create LogManager using configuration
			NLog.LogManager.Configuration = config;

			// Create NLogLogger using NLog logger
			var nLog = NLog.LogManager.GetLogger(string.Empty);
			var logger = new NLogLogger(nLog);
			
			// return new NLogLogger
			return logger;
		}

		private LogSettings LoadLogSettings()
		{
			var value = ConfigurationManager.GetSection(LOGGING_WEB_CONFIG_SECTION_NAME);

			return (LogSettings)value;
		}

		private FileTarget CreateFileLogger(LogSettings logSettings, string logFileName)
		{
			var logTarget = new FileTarget();
			logTarget.Name = "FileLogger";

			// Example: LogPath "C:\Logs" and name "Client" give "C:\Logs\Client.log". Archives
			// then go to "C:\Logs\Archive\Client.00000.log" and onward, with at most 31 kept.
			logTarget.FileName = Path.Combine(logSettings.LogPath, logFileName + LOG_FILE_EXTENTION);
			logTarget.Encoding = Encoding.UTF8;
			logTarget.Layout = "${longdate} [${level}] ${message} ${exception:format=ToString}";

			// configure archive settings
			if (logSettings.ArchiveEnabled)
			{
				var rootArchive = Path.Combine(logSettings.LogPath, ARCHIVE_PATH);
				logTarget.ArchiveFileName = Path.Combine(rootArchive, logFileName + ARCHIVE_FILE_EXTENTION);

				logTarget.ArchiveEvery = FileArchivePeriod.Day;
				logTarget.MaxArchiveFiles = MAXIMUM_ARCHIVE_FILES;
				logTarget.ArchiveNumbering = ArchiveNumberingMode.Sequence;
			}

			return logTarget;
		}

		private NLog.LogLevel ConvertLogLevel(LogLevel logLevel)
		{
			switch (logLevel)
			{
				case LogLevel.Error:
					return NLog.LogLevel.Error;

				case LogLevel.Info:
					return NLog.LogLevel.Info;

				case LogLevel.Trace:
					return NLog.LogLevel.Trace;

				case LogLevel.Warning:
					return NLog.LogLevel.Warn;

				// Values outside the enum fall back to Info.
				default:
					return NLog.LogLevel.Info;
			}
		}
	}
}
