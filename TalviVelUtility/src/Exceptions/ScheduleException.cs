/*
 * Defines an exception type under BaseException whose three constructors only pass their arguments
 * on, adding no data or behaviour of its own.
 */
using System;

namespace TalviVel.Utility.Exceptions
{
    public class ScheduleException : BaseException
    {
        public ScheduleException() : base()
        {
        }

        public ScheduleException(string message) : base(message)
        {
        }

        public ScheduleException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
