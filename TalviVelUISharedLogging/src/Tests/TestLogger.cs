/*
 * Stands in for ILog in tests by appending one LogMessage per call to an in-memory list, in call
 * order and without formatting the message. Tests read the list back through LogMessages to see
 * the level, raw message template, args and exception of each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace TalviVel.UI.Shared.Logging.Tests
{
	internal class TestLogger : ILog
	{
		/// <summary>
		/// Grows for the lifetime of the instance; nothing here clears it.
		/// </summary>
		private List<LogMessage> logMessages;

		public TestLogger()
		{
			this.logMessages = new List<LogMessage>();
		}

		/// <summary>
		/// Returns the field itself, so entries added after a read still appear in the list the
		/// caller holds.
		/// </summary>
		public List<LogMessage> LogMessages
		{
			get { return this.logMessages; }
		}

		#region ILog Members

		public void Error(string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Error, message, args, null));
		}

		public void Error(Exception exception, string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Error, message, args, exception));
		}

		public void Error(Exception exception)
		{
			// The exception-only overloads record string.Empty as the message and null as the
			// args.
			this.logMessages.Add(new LogMessage(LogLevel.Error, string.Empty, null, exception));
		}

		public void Info(string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Info, message, args, null));
		}

		public void Info(Exception exception, string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Info, message, args, exception));
		}

		public void Info(Exception exception)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Info, string.Empty, null, exception));
		}

		public void Trace(string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Trace, message, args, null));
		}

		public void Trace(Exception exception, string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Trace, message, args, exception));
		}

		public void Trace(Exception exception)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Trace, string.Empty, null, exception));
		}

		public void Warning(string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Warning, message, args, null));
		}

		public void Warning(Exception exception, string message, params object[] args)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Warning, message, args, exception));
		}

		public void Warning(Exception exception)
		{
			this.logMessages.Add(new LogMessage(LogLevel.Warning, string.Empty, null, exception));
		}

		public void TraceMethodEntry()
		{
			// Frame 0 is this method, so frame 1 is whoever called TraceMethodEntry directly.
			MethodBase method = new StackTrace().GetFrame(1).GetMethod();
			// For a caller LoggerTests.Foo, the text is "Entering Method LoggerTests.Foo"; the
			// type's Name has no namespace.
			string message = string.Format("Entering Method {0}.{1}", method.DeclaringType.Name, method.Name);
			this.logMessages.Add(new LogMessage(LogLevel.Trace, message, null, null));
		}
		#endregion
	}
}
