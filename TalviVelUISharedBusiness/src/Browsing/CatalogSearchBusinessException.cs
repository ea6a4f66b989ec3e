/*
 * Reports catalog search failures through the generic business exception, with PatternsEmpty as
 * the only reason code and no message of its own.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public class CatalogSearchBusinessException : BusinessException<CatalogSearchBusinessException.ReasonType>
    {

        public CatalogSearchBusinessException(ReasonType reasonType, Exception innerException) : 
            base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Passes a null inner exception.
        /// </summary>
        public CatalogSearchBusinessException(ReasonType reasonType) : this(reasonType, null)
        {
        }

        public enum ReasonType
        {
            PatternsEmpty
        }
    }
}
