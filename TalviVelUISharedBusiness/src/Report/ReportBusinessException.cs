using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Report
{

    public class ReportBusinessException : BusinessException<ReportBusinessException.ReasonType>
    {
        public ReportBusinessException(ReportBusinessException.ReasonType reasonType) : this(reasonType, null)
        {
        }

        public ReportBusinessException(ReportBusinessException.ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        {
        }

        public enum ReasonType
        {
            /// <summary>
            /// Get user report token failed
            /// </summary>
            GetUserReportTokenFailed,
            /// <summary>
            /// Report request could not be validated
            /// </summary>
            ReportRequestCouldNotBeValidated,
            /// <summary>
            /// Delete user tokens failed
            /// </summary>
            DeleteUserReportTokenFailed,
            /// <summary>
            /// Report token not found
            /// </summary>
            ReportTokenNotFound
        }
    }
}
