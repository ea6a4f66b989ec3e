/*
 * Raised by browsing code with a reason code and an optional message. The message is the only
 * value handed to the base exception for formatting its text.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public class BrowseBusinessException : BusinessException<BrowseBusinessException.ReasonType>
    {
        private string message;

        /// <summary>
        /// The message may be null. The overloads without a message leave it null, so the
        /// formatting value is then null.
        /// </summary>
        public BrowseBusinessException( ReasonType reasonType, string message, Exception innerException ) 
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        public BrowseBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        public BrowseBusinessException( ReasonType reasonType, string message )
            : this(reasonType, message, null)
        {        
        }

        public BrowseBusinessException( ReasonType reasonType )
            : this(reasonType, null, null)
        {
        }

        protected override object[] GetMessageFormatObjects()
        {
 	        // Always returns one element, even when the message is null, so a format string for
 	        // any reason can refer to a single placeholder.
 	        return new object[] { this.message };
        }

        public enum ReasonType
        {
            /// <summary>
            /// When the agent fails to load root nodes for a backup set
            /// </summary>
            LoadBackupRootNodesFailed,

            /// <summary>
            /// For agents that require authentication
            /// </summary>
            InvalidCredentials
        }
    }
}
