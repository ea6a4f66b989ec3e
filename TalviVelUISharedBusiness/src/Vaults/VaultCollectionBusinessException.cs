/*
 * Business exception for a failed vault-list load. It carries a ReasonType code and an optional
 * inner exception through the generic BusinessException base.
 */
using System;

using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Vaults
{
    public class VaultCollectionBusinessException : BusinessException<VaultCollectionBusinessException.ReasonType>
    {
        public VaultCollectionBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
            // Nothing.
        }        
        
        /// <summary>
        /// Passes null as the inner exception when there is no underlying cause to wrap.
        /// </summary>
        public VaultCollectionBusinessException(ReasonType reasonType)
            : this(reasonType, null)
        {
            // Nothing.
        }

        public enum ReasonType
        {
            LoadVaultListFailed,
        }
    }
}
