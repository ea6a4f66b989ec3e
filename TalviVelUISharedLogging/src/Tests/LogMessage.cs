/*
 * Keeps one log call's level, message text, format arguments and exception together for tests; the
 * constructor sets all four fields once, and the read-only properties return them unchanged.
 */
using System;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;
using NLog;
using NLog.Targets;
using NUnit.Framework;

namespace TalviVel.UI.Shared.Logging.Tests
{
    internal class LogMessage
    {
        private object[] args;
        private Exception exception;
        private LogLevel level;
        private string message;

        /// <summary>
        /// Stores each argument as given, with no null checks, so a null passed here comes back
        /// null from its property.
        /// </summary>
        public LogMessage(LogLevel level, string message, object[] args, Exception exception)
        {
            this.level = level;
            this.message = message;
            this.args = args;
            this.exception = exception;
        }

        /// <summary>
        /// Returns the array passed to the constructor, not a copy.
        /// </summary>
        public object[] Args
        {
            get { return args; }
        }

        public Exception Exception
        {
            get { return exception; }
        }

        public LogLevel Level
        {
            get { return level; }
        }

        public string Message
        {
            get { return message; }
        }
    }
}
