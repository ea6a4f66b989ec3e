/*
 * Carries a custom-command failure reason, an optional message and an optional inner exception on
 * top of BusinessException.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.CustomCommands
{
    public class CustomCommandBusinessException : BusinessException<CustomCommandBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            SignatureMismatch,
            NoFileToExecuteSpecified,
            AgentIdNotSpecified,
            CustomCommandDoesNotExist,
            SaveCustomCommandFailed
        }

        private readonly string message;

        /// <summary>
        /// Every other constructor chains to this one and passes null for whatever it leaves out.
        /// The reason and the inner exception go to the base class, and the message is kept here.
        /// </summary>
        public CustomCommandBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        public CustomCommandBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException)
        {
        }

        public CustomCommandBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        {
        }

        public CustomCommandBusinessException(ReasonType reasonType)
            : this(reasonType, null, null)
        {
        }

        /// <summary>
        /// Returns the stored message as the only format argument. It is null when no message was
        /// given.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[] { message};
        }
    }
}
