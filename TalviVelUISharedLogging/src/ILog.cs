/*
 * Logging contract with four levels; each level accepts a format string with arguments, an
 * exception with a message, or an exception alone. NLogLogger writes through NLog, while
 * NullLogger discards everything.
 */
using System;

namespace TalviVel.UI.Shared.Logging
{
	public interface ILog
	{
		void Error(string message, params object[] args);
		void Error(Exception exception, string message, params object[] args);
		void Error(Exception exception);

		void Info(string message, params object[] args);
		void Info(Exception exception, string message, params object[] args);
		void Info(Exception exception);

		void Trace(string message, params object[] args);
		void Trace(Exception exception, string message, params object[] args);
		void Trace(Exception exception);

		void Warning(string message, params object[] args);
		void Warning(Exception exception, string message, params object[] args);
		void Warning(Exception exception);

		/// <summary>
		/// Logs the calling method's name at trace level.
		/// </summary>
		void TraceMethodEntry();
	}
}
