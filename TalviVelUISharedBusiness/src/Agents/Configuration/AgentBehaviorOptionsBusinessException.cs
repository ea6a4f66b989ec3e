namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using Common;

    /// <summary>Exceptions for Agent behavior options</summary>
    public class AgentBehaviorOptionsBusinessException : BusinessException<AgentBehaviorOptionsBusinessException.ReasonType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgentBehaviorOptionsBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        /// <param name="innerException">The inner exception.</param>
        public AgentBehaviorOptionsBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentBehaviorOptionsBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        public AgentBehaviorOptionsBusinessException(ReasonType reasonType)
            : this(reasonType, null)
        {
        }

        /// <summary>
        /// Gets the message format.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            // Every reason formats with the default interval, 300 seconds (5 minutes), regardless
            // of the value that was rejected.
            return new object[] { AgentBehaviorOptions.DEFAULT_NETWORK_DETECTION_INTERVAL };
        }

        /// <summary>
        /// An enumeration of the error codes for AgentBehaviorOptions
        /// </summary>
        public enum ReasonType
        {
            /// <summary>
            /// Network detection interval is out of range.
            /// </summary>
            NetworkDetectionIntervalOutOfRange
        }
    }
}
