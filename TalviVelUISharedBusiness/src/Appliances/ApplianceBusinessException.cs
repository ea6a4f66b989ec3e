using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Appliances
{
    /// <summary>
    /// Business failure while storing appliance data.
    /// </summary>
    public class ApplianceBusinessException : BusinessException<ApplianceBusinessException.ReasonType>
    {
        public ApplianceBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        { }

        public enum ReasonType
        {
            StoreSafesetReplicationStatusFailed,
        }
    }
}
