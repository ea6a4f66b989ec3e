/*
 * Carries an agent business failure reason plus an optional message string, which becomes the
 * single format argument the base BusinessException asks for through GetMessageFormatObjects. The
 * reason-and-message and reason-only constructors pass null to the three-argument constructor for
 * what they omit. The reason-and-inner-exception constructor goes straight to the base and leaves
 * the message null.
 */
using System;

using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentBusinessException : BusinessException<AgentBusinessException.ReasonType>
    {
        private string message;

        public AgentBusinessException(AgentBusinessException.ReasonType reasonType, string message, Exception innerException) : base(reasonType, innerException)
        {
            this.message = message;
        }

        public AgentBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        {
        }

        public AgentBusinessException(ReasonType reasonType, string message) : this(reasonType, message, null)
        {
        }

        public AgentBusinessException(ReasonType reasonType) : this(reasonType, null, null)
        {
        }

        /// <summary>
        /// Always returns a one-element array, holding null when no message was given, so the
        /// argument count stays one for every constructor.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[] { message };
        }

        public enum ReasonType
        {
            AgentIdNotFound,
            AgentRetentionNameMissing,
            CantMarkOnlineAgentAsDeleted,
            SignatureMismatch,
            LoadSharedVolumesFailed,
            StartRestoreFailed,
            StartBackupFailed,
            CreateVaultRegistrationFailed,
            InvalidAgentName,
            FailedToGetSchedulableFiles,
            CustomCommandNotFound,
            FailedToLoadCustomCommands,
            AgentCannotBeMovedToTheSameCompany,
            AutoUpgradeIsNotSupported,
            FailedToSaveAgentConfiguration,
            UnsupportedOperationForAgentType,
            AgentDefaultRetentionsAreMissing,
            RapidVMRecoveryIsNotSupported,
            InvalidRetentionType,
            FailedToUploadRetentions
        }
    }
}
