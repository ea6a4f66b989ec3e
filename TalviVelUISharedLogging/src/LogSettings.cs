/*
 * Read-only logging options: on or off, log folder, minimum level and archiving. A path beginning
 * with "[" names an Environment.SpecialFolder, which is replaced by that folder's real path during
 * construction.
 */
using System;
using System.IO;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Logging
{
	public class LogSettings
	{
		private bool enabled;
		private string logPath;
		private LogLevel minLevel;
		private bool archiveEnabled;

		/// <summary>
		/// A null or empty path is rejected before any special-folder parsing, and the settings
		/// cannot change after construction.
		/// </summary>
		internal LogSettings(bool enabled, string logPath, LogLevel minLevel, bool archiveEnabled)
		{
			if (string.IsNullOrEmpty(logPath))
			{
				throw new ArgumentException("Log file path cannot be null or empty", "logPath");
			}

			this.enabled = enabled;

			// check for system variables
			if (logPath.StartsWith("["))
			{
				logPath = this.ParseSpecialFolder(logPath);
			}

			this.logPath = logPath;
			this.minLevel = minLevel;
			this.archiveEnabled = archiveEnabled;
		}

		/// <summary>
		/// Example: "[MyDocuments]\Logs" becomes the MyDocuments folder combined with "Logs". A
		/// name that EnumParser cannot parse falls back to CommonApplicationData, and a path with
		/// no "]" is returned unchanged.
		/// </summary>
		private string ParseSpecialFolder(string fileName)
		{
			var startOfVar = fileName.IndexOf("]");

			if (startOfVar > 0)
			{
				Environment.SpecialFolder specialFolder;
				try
				{
					specialFolder = EnumParser.Parse<Environment.SpecialFolder>(fileName.Substring(1, startOfVar - 1));
				}
				catch
				{
					specialFolder = Environment.SpecialFolder.CommonApplicationData;
				}

				var path = Environment.GetFolderPath(specialFolder);
				var leftOver = fileName.Substring(startOfVar + 1);
				// Drop a leading backslash, because Path.Combine returns a rooted second part on
				// its own and would discard the special folder.
				if (leftOver.StartsWith("\\"))
				{
					leftOver = leftOver.Substring(1);
				}

				fileName = Path.Combine(path, leftOver);
			}

			return fileName;
		}

		#region public properties

		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
		}

		public string LogPath
		{
			get
			{
				return this.logPath;
			}
		}

		public LogLevel MinLevel
		{
			get
			{
				return this.minLevel;
			}
		}

		public bool ArchiveEnabled
		{
			get
			{
				return this.archiveEnabled;
			}
		}

		#endregion
	}
}
