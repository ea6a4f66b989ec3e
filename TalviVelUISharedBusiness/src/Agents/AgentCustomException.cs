/*
 * Turns a BamsException into an AgentCustomException, choosing the message and reason from the
 * root cause error code. Any object that is not a BamsException yields null, and so does one case
 * of the custom error code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

using TalviVel.Shared;
using TalviVel.UI.Shared.I18NBridge.Utility;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentCustomException : Exception
    {
        protected ReadOnlyCollection<string> xmlErrorStrings;
        protected CultureInfo culture;

        public ReasonType Reason { get; private set; }

        public AgentCustomException(string message, Exception innerException) : base(message, innerException)
        {
            Reason = ReasonType.AgentCustomError;
        }

        public AgentCustomException(ReasonType reason, string message, Exception innerException) : base(message, innerException)
        {
            Reason = reason;
        }

        public static Exception FilterException(object exception, CultureInfo cultureInfo)
        {
            var soapException = exception as BamsException;
            if (soapException == null)
            {
                return null;
            }

            // For the custom agent error with XML errors, each XML error is translated for the
            // culture's name and the results are joined with CRLF. For example, two errors give
            // "first\r\nsecond" as the message, with the default AgentCustomError reason.
            if (soapException.RootCause.ErrorCode is BamsAgentErrors.EvsAgentCustom && soapException.XmlErrors.Count > 0)
            {
                var messages = new List<string>();
                foreach (var xmlError in soapException.XmlErrors)
                {
                    messages.Add(XmlLocalize.translateXML(cultureInfo.Name, false, xmlError, false));
                }

                var summaryMessage = string.Join("\r\n", messages.ToArray());
                return new AgentCustomException(summaryMessage, soapException);
            }

            // A user-already-exists error is the only code mapped to the InvalidCredentials
            // reason.
            if (soapException.RootCause.ErrorCode is BamsAgentErrors.EvsAgentUserCreationFailedUserAlreadyExists)
            {
                return new AgentCustomException(AgentCustomException.ReasonType.InvalidCredentials, soapException.ToLocalizedString(), soapException);
            }

            // Every code other than the custom one gets the BamsException's localized string and
            // the default reason.
            if (soapException.RootCause.ErrorCode != BamsAgentErrors.EvsAgentCustom)
            {
                return new AgentCustomException(soapException.ToLocalizedString(), soapException);
            }

            // Reached only when the code is the custom one but there are no XML errors, so the
            // caller gets null for that case too.
            return null;
        }

        public enum ReasonType
        {
            AgentCustomError, InvalidCredentials
        }
    }
}
