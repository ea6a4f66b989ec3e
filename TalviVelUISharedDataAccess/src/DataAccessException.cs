using System;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Exception used by the data access layer to communicate to the service
    /// layer, the reason for a failure to interact with the back end database.
    /// </summary>
    public class DataAccessException : Exception
    {
        /// <summary>
        /// Initialize the instance.
        /// </summary>
        /// <param name="errorCode">Error code for the issue</param>
        public DataAccessException(ReasonType errorCode)
            : this(errorCode, errorCode.ToString(), null)
        { }

        /// <summary>
        /// Initialize the instance.
        /// </summary>
        /// <param name="errorCode">Error code for the issue</param>
        /// <param name="message">Detailed description of the issue</param>
        public DataAccessException(ReasonType errorCode, string message)
            : this(errorCode, message, null)
        { }

        /// <summary>
        /// Initialize the instance.
        /// </summary>
        /// <param name="errorCode">Error code for the issue</param>
        /// <param name="message">Detailed description of the issue</param>
        /// <param name="innerException">An optional inner exception</param>
        public DataAccessException( ReasonType errorCode, string message, Exception innerException )
            : base( message, innerException )
        {
            this.ErrorCode = errorCode;
            // Copying the code into Data lets handlers read it from a plain Exception.
            this.Data[GlobalConstants.ErrorCodeKey] = errorCode;
        }

        /// <summary>
        /// The error code for this issue
        /// </summary>
        public ReasonType ErrorCode { get; private set; }

        /// <summary>
        /// Codes are sent up to the service layer and also serve as the default message through
        /// ToString.
        /// </summary>
        public enum ReasonType
        {
            JobDoesNotExist,
            JobAlreadyExists,
            IncludedVMsAlreadyProtected,
            AgentRetentionDoesNotExist,
            JobScheduleDoesNotExist,
            CannotDeleteVaultRegistrationAssociatedWithJob,
            CannotDeleteRetentionAssociatedWithJob,
            CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent,
            EnvironmentNotCurrentlyRegisteredWithAgent,
            EnvironmentAlreadyRegisteredMultipleTimesWithAgent,
            UncJobCannotIncludeSharesOnMultipleServers,
            CustomCommandDoesNotExist,
            ReportTokenNotFound,
            CannotFindReportTokenAsAnExistingReportToken,
            ToBeDeletedTokenIsNotFound,
            DuplicateCompanyShortName,
            AgentUpgradeDoesNotExist,
            UpgradeFileNotFound,
            CompanyWithSpecifiedNameAlreadyExists,
            CannotFindSpecifiedVaultProfile,
            CannotFindComputerFromVaultThatHasMatchingHostName,
            AgentHasVaultRegistrationsInDatabase,
            CannotDeleteJobScheduledForDeletion
        }
    }
}
