namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using Common;

    /// <summary>Exceptions for <see cref="AgentConfiguration" /></summary>
    public class AgentConfigurationBusinessException : BusinessException<AgentConfigurationBusinessException.ReasonType>
    {
        /// <summary>The message string</summary>
        private readonly string message;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentConfigurationBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public AgentConfigurationBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            // The message is stored so that GetMessageFormatObjects can supply it as the only
            // format argument. Constructors without a message leave it null.
            this.message = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentConfigurationBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        /// <param name="innerException">The inner exception.</param>
        public AgentConfigurationBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentConfigurationBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        /// <param name="message">The message.</param>
        public AgentConfigurationBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentConfigurationBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        public AgentConfigurationBusinessException(ReasonType reasonType)
            : this(reasonType, null, null)
        {
        }

        /// <summary>
        /// Gets the message format.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            // This always returns a one-element array, even when no message was given. The
            // reason's format text therefore receives a single argument, which may be null.
            return new object[] { this.message };
        }

        /// <summary>
        /// An enumeration of error codes for <see cref="AgentConfiguration"/>
        /// </summary>
        public enum ReasonType
        {
            /// <summary>
            /// The agent type was invalid.
            /// </summary>
            InvalidAgentType,

            /// <summary>
            /// The retention was associated with a job, cannot delete.
            /// </summary>
            CannotDeleteRetentionAssociatedWithJob,

            /// <summary>
            /// There was an unexpected error
            /// </summary>
            FailedToLoadAgentConfiguration,

            /// <summary>
            /// The data store name which you have given can't be null.
            /// </summary>
            AgentVerifyBackupSettingsDataStoreCannotBeNull,

            /// <summary>
            /// The host name which you have given can't be null.
            /// </summary>
            AgentVerifyBackupSettingsHostCannotBeNull,

            /// <summary>
            /// The host name and data store name which you have given can't be null.
            /// </summary>
            AgentVerifyBackupSettingsIsNotValid,
        }
    }
}
