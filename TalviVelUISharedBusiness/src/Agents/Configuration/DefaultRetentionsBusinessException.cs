using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>
    /// Business failure while managing the default retention templates.
    /// </summary>
    public class DefaultRetentionsBusinessException : BusinessException<DefaultRetentionsBusinessException.ReasonType>
    {
        public DefaultRetentionsBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        { }

        public DefaultRetentionsBusinessException(ReasonType reasonType) : this(reasonType, null)
        { }

        public enum ReasonType
        {
            CantDeleteLastRetentionTemplate,
            DeleteRetentionTemplateFailed,
            InvalidArchiveDays,
            InvalidOnlineCopies,
            InvalidOnlineDays,
            InvalidRetentionName,
            LoadRetentionTemplatesFailed,
            RetentionNameAlreadyExists,
            RetentionNameIsTooLong,
            RetentionTemplateNotFound,
            SaveRetentionTemplateFailed,
            TooManyRetentionTemplates,
        }
    }
}
