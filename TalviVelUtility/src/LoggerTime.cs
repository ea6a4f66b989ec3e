/*
 * Times a block of code. Construction records the start and formats the message, and Dispose
 * traces the elapsed time together with it, so the object belongs in a using statement whose end
 * writes the log line.
 */
using System;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.Utility
{
    /// <summary>
    /// Logs the elapsed time of a block together with a message when disposed.
    /// </summary>
    public class LoggerTime : IDisposable
    {
        /// <summary>
        /// Set when the object is created; the measured interval starts from this moment.
        /// </summary>
        private DateTime created = DateTime.Now;

        private string info = string.Empty;
        
        /// <summary>
        /// prepare the log item, which would be logged upon calls Dispose or exiting from a using routine.
        /// </summary>
        /// <param name="message">log message. for example, an named or unnamed parameter declaration: "name:={0}"</param>
        /// <param name="args">for example, parameter lists</param>
        public LoggerTime(string message, params object[] args)
        {
            //check the input parameter
            if (args.Length == 0)
            {
                //no format to compare. simply do logging.
                info = message;
            }
            else
            {
                // With no args the message is kept as it is, so braces in it cannot cause a
                // FormatException. With args, a mismatched placeholder throws here, in the
                // constructor.
                info = string.Format(message, args);
            }
        }

        //IDispose interface
        /// <summary>
        /// Log detailed log here...
        /// based on the log level set by engineer in global settings.
        /// </summary>
        public void Dispose()
        {
            var diff = DateTime.Now.Subtract(created);

            // Only Hours through Milliseconds are shown, so whole days are dropped. Milliseconds
            // get four digits; for example, 1 min 5.25 s prints 00:01:05.0250.
            string time = $"{diff.Hours:00}:{diff.Minutes:00}:{diff.Seconds:00}.{diff.Milliseconds:0000}";

            //log the response time
            LogManager.Logger.Trace("LogTime:={0}, {1}", time, info);
        }
    }   //end of class LoggerTime
}
