/*
 * Carries a ResultStatus inside an exception, so code that catches it can read that status's
 * errors and warnings through Status. Only the status constructor and the Status setter fill the
 * field; the message constructors leave it null.
 */
using System;

using TalviVel.Utility.ResultStatus;

namespace TalviVel.Utility.Exceptions
{
    public class ResultStatusException : BaseException
    {
        ResultStatus.ResultStatus status;
        
	    public ResultStatusException() : base()
        {
        }

        public ResultStatusException(string message) : base(message)
        {
        }

        public ResultStatusException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ResultStatusException(ResultStatus.ResultStatus status)
        {
            this.status= status;
        }

        public ResultStatus.ResultStatus Status 
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
    }
}
