/*
 * Signals retention list errors by reason code, with an optional message and inner exception.
 * Every shorter constructor chains through the three-argument one.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    #region BusinessException classes

    public class RetentionBusinessException : BusinessException<RetentionBusinessException.ReasonType>
    {
        string message;

        public RetentionBusinessException(RetentionBusinessException.ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        public RetentionBusinessException(RetentionBusinessException.ReasonType reasonType, Exception innerException) : this(reasonType, null, innerException) { }
        public RetentionBusinessException(RetentionBusinessException.ReasonType reasonType, string message) : this(reasonType, message, null) { }
        public RetentionBusinessException(RetentionBusinessException.ReasonType reasonType) : this(reasonType, null, null) { }

        #region BusinessException Members

        /// <summary>
        /// Supplies the stored message as the sole format object. The message is null when the
        /// reason-only or inner-exception overload was used.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[] { this.message };
        }

        #endregion
        #region enum ReasonType
        public enum ReasonType
        {
            RetentionlistCannotBeNullOrEmpty,
        }
        #endregion
    }

    #endregion
}
