/*
 * Defines the root exception type for this utility, derived from ApplicationException, with three
 * constructors that pass their arguments straight to the base.
 */
using System;

namespace TalviVel.Utility.Exceptions
{
    public class BaseException : ApplicationException
    {
        public BaseException() : base()
        {
        }

        public BaseException(string message) : base(message)
        {
        }

        public BaseException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
