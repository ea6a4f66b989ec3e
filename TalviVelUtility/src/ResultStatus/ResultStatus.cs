/*
 * Records the outcome of an operation as a success flag plus lists of StatusInfo warnings and
 * errors, optionally with the exception that caused it. The constructors and AddStatus turn a
 * status value into a StatusId and a numeric StatusCode, then append it to the list chosen by the
 * StatusType. A WARNING sets the flag true and an ERROR sets it false. The find methods and
 * GetErrorString then search or summarize those lists.
 */
using System;
using System.Collections;
using TalviVel.Shared;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.Utility.ResultStatus
{
    [Serializable]
    public class ResultStatus
    {
        /// <summary>
        /// Reflects the last status recorded, not the lists: a WARNING or SUCCESS added after an
        /// ERROR sets it true while Errors still holds the error.
        /// </summary>
        protected bool success;
        protected Exception exception;
        /// <summary>
        /// Both lists hold StatusInfo items; the find methods cast each element, so any other type
        /// added through Errors or Warnings throws InvalidCastException during a search.
        /// </summary>
        protected ArrayList warnings = new ArrayList();
        protected ArrayList errors = new ArrayList();

        public ResultStatus()
        {
            success = true;
        }

        /// <summary>
        /// The lists are stored as given, not copied, replacing the empty initial lists; a null
        /// list makes AreErrors, AreWarnings and the find methods throw NullReferenceException.
        /// </summary>
        public ResultStatus(bool success, ArrayList errors, ArrayList warnings)
        {
            this.success = success;
            this.errors = errors;
            this.warnings = warnings;
        }

        /// <summary>
        /// Logs the exception and records an EXCEPTION_CAUGHT error with no arguments, which leaves
        /// success false.
        /// </summary>
        public ResultStatus(Exception e)
        {
            exception = e;
            LogManager.Logger.Error(e);
            setupStatus(BOLStatusCodes.Errors.EXCEPTION_CAUGHT, Constants.StatusType.ERROR, null);
        }

        /// <summary>
        /// The success flag starts false here, so it ends true only when type is SUCCESS or
        /// WARNING; a type outside the three cases adds nothing and leaves it false.
        /// </summary>
        public ResultStatus(object status, Constants.StatusType type, string[] arguments)
        {
            setupStatus(status, type, arguments);
        }

        public ResultStatus(Exception e, object status, Constants.StatusType type, string[] arguments)
        {
            exception = e;
            LogManager.Logger.Error(e);
            setupStatus(status, type, arguments);
        }

        public bool AreErrors
        {
            get { return errors.Count > 0; }
        }

        public bool AreWarnings
        {
            get { return warnings.Count > 0; }
        }

        public bool IsSuccessfull
        {
            get { return success; }
        }

        public ArrayList Errors
        {
            get { return errors; }
        }

        public ArrayList Warnings
        {
            get { return warnings; }
        }

        public Exception Exception
        {
            get { return exception; }
        }


        /// <summary>
        /// Returns null only when there are no warnings at all; otherwise it returns a list, empty
        /// when no warning has the code, unlike findErrorByCode.
        /// </summary>
        public ArrayList findWarningByCode(int statusCode)
        {
            ArrayList foundByStatusCode = null;
            foreach (StatusInfo result in warnings)
            {
                if (foundByStatusCode == null)
                {
                    foundByStatusCode = new ArrayList();
                }
                if (result.StatusCode == statusCode)
                {
                    foundByStatusCode.Add(result);
                }
            }
            return foundByStatusCode;
        }

        /// <summary>
        /// Returns null when no error has the code, otherwise every matching error in list order.
        /// </summary>
        public ArrayList findErrorByCode(int statusCode)
        {
            ArrayList foundByStatusCode = null;
            foreach (StatusInfo result in errors)
            {
                if (result.StatusCode == statusCode)
                {
                    if (foundByStatusCode == null)
                    {
                        foundByStatusCode = new ArrayList();
                    }
                    foundByStatusCode.Add(result);
                }
            }
            return foundByStatusCode;
        }

        /// <summary>
        /// Returns the first warning whose StatusId equals statusId by ordinal, case-sensitive
        /// comparison, or null when none does.
        /// </summary>
        public StatusInfo findWarningByString(string statusId)
        {
            foreach (StatusInfo result in warnings)
            {
                if (result.StatusId == statusId)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as findWarningByString, over the errors list.
        /// </summary>
        public StatusInfo findErrorByString(string statusId)
        {
            foreach (StatusInfo result in errors)
            {
                if (result.StatusId == statusId)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts BOLStatusCodes.Errors, taking its name as StatusId and its integer value as
        /// StatusCode, or a string used as StatusId with StatusCode -1; any other status gives an
        /// empty StatusId and code 0. Unlike setupStatus, it does not recognize AgentStatusCodes
        /// values.
        /// </summary>
        public void AddStatus(object status, Constants.StatusType type, string[] arguments)
        {
            string statusId = string.Empty;
            int statusCode = 0;

            // Process any known status types
            if (status is BOLStatusCodes.Errors)
            {
                BOLStatusCodes.Errors boleStatus = (BOLStatusCodes.Errors) status;
                statusId = boleStatus.ToString();
                statusCode = (int) boleStatus;
            }
            else if (status is string)
            {
                statusId = status as string;
                statusCode = -1;
            }

            switch (type)
            {
                case Constants.StatusType.SUCCESS:
                    {
                        success = true;
                        break;
                    }
                case Constants.StatusType.WARNING:
                    {
                        success = true;
                        var warning = new StatusInfo();
                        warning.Arguments = arguments;
                        warning.StatusId = statusId;
                        warning.StatusCode = statusCode;
                        warnings.Add(warning);
                        break;
                    }
                case Constants.StatusType.ERROR:
                    {
                        var error = new StatusInfo();

                        error.Arguments = arguments;
                        error.StatusId = statusId;
                        error.StatusCode = statusCode;
                        errors.Add(error);

                        success = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Records a status the same way as AddStatus, but recognizes BOLStatusCodes.Errors,
        /// AgentStatusCodes.Errors and AgentStatusCodes.Warnings rather than strings; a string
        /// status is stored with an empty StatusId and code 0.
        /// </summary>
        protected void setupStatus(object status, Constants.StatusType type, string[] arguments)
        {
            var statusId = string.Empty;
            var statusCode = 0;

            // Process any known status types
            if (status is BOLStatusCodes.Errors)
            {
                var boleStatus = (BOLStatusCodes.Errors) status;
                statusId = boleStatus.ToString();
                statusCode = (int) boleStatus;
            }
            else if (status is AgentStatusCodes.Errors)
            {
                statusId = ((AgentStatusCodes.Errors) status).ToString();
                statusCode = (int) (AgentStatusCodes.Errors) status;
            }
            else if (status is AgentStatusCodes.Warnings)
            {
                statusId = ((AgentStatusCodes.Warnings) status).ToString();
                statusCode = (int) (AgentStatusCodes.Warnings) status;
            }

            switch (type)
            {
                case Constants.StatusType.SUCCESS:
                {
                    success = true;
                    break;
                }
                case Constants.StatusType.WARNING:
                {
                    success = true;
                    var warning = new StatusInfo();
                    warning.Arguments = arguments;
                    warning.StatusId = statusId;
                    warning.StatusCode = statusCode;
                    warnings.Add(warning);
                    break;
                }
                case Constants.StatusType.ERROR:
                {
                    var error = new StatusInfo();

                    error.Arguments = arguments;
                    error.StatusId = statusId;
                    error.StatusCode = statusCode;
                    errors.Add(error);

                    success = false;
                    break;
                }
            }
        }

        /// <summary>
        ///     Gets a string of the first error code and its first argument
        /// </summary>
        /// <returns>string of the first error</returns>
        public string GetErrorString()
        {
            // Errors can be null only when the list constructor was given null.
            if (this.Errors == null)
            {
                return string.Empty;
            }
            if (this.Errors.Count == 0)
            {
                return string.Empty;
            }

            // Uses the numeric StatusCode, not the StatusId: code 5 with arguments {"disk", "C"}
            // gives "5 disk", and a string status added through AddStatus gives "-1" plus its
            // first argument.
            StatusInfo statusInfo = (StatusInfo) this.Errors[0];
            string error = statusInfo.StatusCode.ToString();
            if (statusInfo.Arguments == null)
            {
                // no Arguments for the error so return just the error 
                return error;
            }
            if (statusInfo.Arguments.Length == 0)
            {
                // no Arguments for the error so return just the error 
                return error;
            }

            // it does have an Arguments so add the first Arguments onto the error and return it back

            return String.Format("{0} {1}", error, statusInfo.Arguments[0]);
        }
    }

    /// <summary>
    /// One recorded warning or error: the status name, its numeric code and optional message
    /// arguments, which stay null unless set.
    /// </summary>
    [Serializable]
    public class StatusInfo
    {
        protected string[] arguments = null;
        private string statusId;
        private int statusCode;

        public StatusInfo()
        {
        }

        public int StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }

        public string StatusId
        {
            get { return statusId; }
            set { statusId = value; }
        }

        public string[] Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }
    }
}
