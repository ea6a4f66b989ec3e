/*
 * ILog implementation whose methods all do nothing, so callers can log without checking for null.
 * LogManager uses it as the default until another logger is assigned.
 */
using System;

namespace TalviVel.UI.Shared.Logging
{
	public class NullLogger : ILog
	{
		#region ILog Members

		public void Error(string message, params object[] args)
		{ }

		public void Error(Exception exception, string message, params object[] args)
		{ }

		public void Error(Exception exception)
		{ }

		public void Info(string message, params object[] args)
		{ }

		public void Info(Exception exception, string message, params object[] args)
		{ }

		public void Info(Exception exception)
		{ }

		public void Trace(string message, params object[] args)
		{ }

		public void Trace(Exception exception, string message, params object[] args)
		{ }

		public void Trace(Exception exception)
		{ }

		public void Warning(string message, params object[] args)
		{ }

		public void Warning(Exception exception, string message, params object[] args)
		{ }

		public void Warning(Exception exception)
		{ }

		/// <summary>
		/// Unlike NLogLogger, this builds no stack trace, so calling it costs almost nothing.
		/// </summary>
		public void TraceMethodEntry()
		{ }

		#endregion
	}
}
