/*
 * Adapter that passes every ILog call straight to a wrapped NLog logger, with Warning mapped to
 * NLog's Warn. The message and args are handed to NLog as a format string with its arguments.
 * NLogFactory creates it around the logger it configures.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace TalviVel.UI.Shared.Logging
{
	public class NLogLogger : ILog
	{
		private NLog.Logger logger;

		/// <summary>
		/// NLog's configured rules for this logger decide which calls reach a target.
		/// </summary>
		public NLogLogger(NLog.Logger logger)
		{
			this.logger = logger;
		}

		public void Error(string message, params object[] args)
		{
			this.logger.Error(message, args);
		}

		public void Error(Exception exception, string message, params object[] args)
		{
			this.logger.Error(exception, message, args);
		}

		public void Error(Exception exception)
		{
			this.logger.Error(exception);
		}

		public void Info(string message, params object[] args)
		{
			this.logger.Info(message, args);
		}

		public void Info(Exception exception, string message, params object[] args)
		{
			this.logger.Info(exception, message, args);
		}

		public void Info(Exception exception)
		{
			this.logger.Info(exception);
		}

		public void Trace(string message, params object[] args)
		{
			this.logger.Trace(message, args);
		}

		public void Trace(Exception exception, string message, params object[] args)
		{
			this.logger.Trace(exception, message, args);
		}

		public void Trace(Exception exception)
		{
			this.logger.Trace(exception);
		}

		public void Warning(string message, params object[] args)
		{
			this.logger.Warn(message, args);
		}

		public void Warning(Exception exception, string message, params object[] args)
		{
			this.logger.Warn(exception, message, args);
		}

		public void Warning(Exception exception)
		{
			this.logger.Warn(exception);
		}

		/// <summary>
		/// Skips the stack walk when trace is off, because building a StackTrace is costly. Frame 0
		/// is this method, so frame 1 is the caller, whose type and method name are logged, for
		/// example "Entering Method MainForm.Load".
		/// </summary>
		public void TraceMethodEntry()
		{
			if (!this.logger.IsTraceEnabled)
			{
				return;
			}

			var frame = new StackTrace().GetFrame(1);
			var method = frame.GetMethod();

			var str = String.Format("Entering Method {0}.{1}", method.DeclaringType.Name, method.Name);
			this.logger.Trace(str);
		}
	}
}
