/*
 * Carries a catalog browsing failure as a reason code plus an optional message. The base class
 * receives the reason and the inner exception, and GetMessageFormatObjects hands the stored
 * message back as the single format argument.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public class CatalogBrowsingBusinessException : BusinessException<CatalogBrowsingBusinessException.ReasonType>
    {
        /// <summary>
        /// Stays null when a constructor without a message is used.
        /// </summary>
        private string message;

        public CatalogBrowsingBusinessException(ReasonType reasonType, string message, Exception innerException) :
            base(reasonType, innerException)
        {
            this.message = message;
        }
        
        public CatalogBrowsingBusinessException(ReasonType reasonType, Exception innerException) :
            base(reasonType, innerException)
        {
        }

        public CatalogBrowsingBusinessException(ReasonType reasonType, string message) : 
            this(reasonType, message, null)
        {
        }

        public CatalogBrowsingBusinessException(ReasonType reasonType) : this(reasonType, null, null)
        {
        }

        /// <summary>
        /// The array always has exactly one element, which is null when no message was supplied.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[] {message};
        }

        public enum ReasonType
        {
            BrowseCatalogFailed,
            CatalogNotFound,
            CatalogBrowsingException,
            RemoteFileMissing,
            RequestFailed,
            SocketError
        }
    }
}
