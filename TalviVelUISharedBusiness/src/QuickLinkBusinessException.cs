using TalviVel.UI.Shared.Business.Common;
using System;

namespace TalviVel.UI.Shared.Business
{
    #region QuickLinkBusinessException class

    /// <summary>
    /// Exception specialization for Quick Links-specific errors
    /// </summary>
    public class QuickLinkBusinessException : BusinessException<QuickLinkBusinessException.ReasonType>
    {
        #region Class - ReasonType

        /// <summary>
        /// Exception reason for the business layer Quick Links Item Collection class
        /// </summary>
        public enum ReasonType
        {
            /// <summary>
            /// Error searching or locating a Quick Link respository item
            /// </summary>
            QuickLinkNotFound
        };

        #endregion

        /// <summary>
        /// Constructor with inner exception
        /// </summary>
        /// <param name="reasonType">Business layer Quick Links Item Collection exception reason</param>
        /// <param name="innerException">Inner system exception</param>
        public QuickLinkBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reasonType">Business layer Quick Links Item Collection exception reason</param>
        public QuickLinkBusinessException(ReasonType reasonType)
            : this(reasonType, null)
        {
        }

    } // public class QuickLinkBusinessException : BusinessException<QuickLinkBusinessException.ReasonType>

    #endregion

}
