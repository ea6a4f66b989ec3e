namespace TalviVel.Shared
{
    using System;
    using System.Collections.Generic;
    using TalviVel.Shared.AgentAPI.SOAP;

    /// <summary>
    /// An error the agent reported in a <see cref="Result"/>.
    /// </summary>
    [Serializable]
    public class BamsException : Exception
    {
        public BamsException(Result result)
            : base(string.Format("The agent reported error {0} ({1}).", (AgentStatusCodes.Errors)result.status, result.status))
        {
            this.RootCause = new Cause((AgentStatusCodes.Errors)result.status);
            this.XmlErrors = new List<string>();
        }

        public Cause RootCause { get; private set; }

        /// <summary>
        /// Error messages in the agent's XML message format.
        /// </summary>
        public List<string> XmlErrors { get; private set; }

        public string ToLocalizedString()
        {
            return this.Message;
        }

        [Serializable]
        public class Cause
        {
            public Cause(AgentStatusCodes.Errors errorCode)
            {
                this.ErrorCode = errorCode;
            }

            public AgentStatusCodes.Errors ErrorCode { get; private set; }
        }
    }
}
