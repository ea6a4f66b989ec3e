/*
 * Exception for failures of preference rules, carrying one of three PreferenceReason values and an
 * optional inner exception; the one-argument constructor passes null as the inner exception to the
 * BusinessException base.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business
{
    public class PreferenceBusinessException : BusinessException<PreferenceBusinessException.PreferenceReason>
    {
        public PreferenceBusinessException(PreferenceReason reasonType)
            : this(reasonType, null)
        {
        }

        public PreferenceBusinessException(PreferenceReason reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        public enum PreferenceReason
        {
            InvalidPreferenceValue,
            InvalidPreferenceName,
            InconsistentPreferenceSettings
        }
    }
}
