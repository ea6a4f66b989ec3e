/*
 * Signals file lock manager settings errors by reason code, with an optional message and inner
 * exception. Every shorter constructor chains through the three-argument one, so the message field
 * is always assigned, possibly to null.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    public class FileLockManagerSettingsBusinessException : BusinessException<FileLockManagerSettingsBusinessException.ReasonType>
    {
        private string message;

        public FileLockManagerSettingsBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        public FileLockManagerSettingsBusinessException(ReasonType reasonType, Exception innerException) : this(reasonType, null, innerException) { }
        public FileLockManagerSettingsBusinessException(ReasonType reasonType, string message) : this(reasonType, message, null) { }
        public FileLockManagerSettingsBusinessException(ReasonType reasonType) : this(reasonType, null, null) { }

        /// <summary>
        /// The stored message, which may be null, is the only format object handed to the base
        /// class.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[] { this.message };
        }

        public enum ReasonType
        {
            ExposeLogOptionsNotSupported
        }
    }
}
