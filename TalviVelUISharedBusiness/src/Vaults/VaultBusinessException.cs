using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// Encapsulates all the <c>Vault</c> business exceptions.
    /// </summary>
    public class VaultBusinessException : BusinessException<VaultBusinessException.ReasonType>
    {
        /// <summary>Encapsulates all the <c>Vault</c> business exception reason type.</summary>
        public enum ReasonType
        {
            /// <summary>The port value must be between Vaults.Constants.Port.MIN and Vaults.Constants.Port.MAX.</summary>
            InvalidPortValue,

            /// <summary>The network address cannot be empty.</summary>
            NetworkAddressIsEmpty,

            /// <summary>The port cannot be empty value.</summary>
            PortIsEmpty,

            /// <summary>The agent's host name is not set.</summary>
            AgentHostNameIsNullOrEmpty,

            /// <summary>Account is required for secure connection to the vault.</summary>
            AccountIsNullOrEmpty,

            /// <summary>Username is required for secure connection to the vault.</summary>
            UserNameIsNullOrEmpty,

            /// <summary>Password is required for secure connection to the vault.</summary>
            PassworIsNullOrEmpty,

            /// <summary>Port number provided is already used.</summary>
            PortExists,

            /// <summary>Network address provided exists.</summary>
            NetworkAddressExists,

            /// <summary>Network address is required in order to save</summary>
            InvalidNetworkAddress,

            /// <summary>Reregistering agent to a vault session part is not supported at this time.</summary>
            ReregisterToVaultNotSupported,

            /// <summary>Valid characters for a password are only {0}.</summary>
            InvalidPassword,

            /// <summary>The retry period value has to be between Vaults.Constants.RetryPeriod.MIN and Vaults.Constants.RetryPeriod.MAX</summary>
            InvalidRetryPeriod,

            /// <summary>The retry delay value has to be between Vaults.Constants.RetryDelay.MIN and Vaults.Constants.RetryDelay.MAX</summary>
            InvalidRetryDelay,

            /// <summary>Cannot create a vault registration.</summary>
            CreateVaultFailed,

            /// <summary>Cannot register agent to a vault that has been already registered.</summary>
            CannotRegisterAgent,

            /// <summary>Cannot test the connection to a vault.</summary>
            CannotConnect,

            /// <summary>Cannot register agent to the vault.</summary>
            GenericCannotRegisterAgent,

            /// <summary>Could not save vault.</summary>
            SaveVaultFailed,

            /// <summary>Could not load the current list of computers registered from the vault.</summary>
            LoadComputersFailed,

            /// <summary>Unable to obtain the details of the jobs running on a specified computer.</summary>
            LoadJobInfoListForComputerFailed,

            /// <summary>Unable to download the specified job.</summary>
            DownloadJobForComputerFailed,

            /// <summary>Unable to download the specified job because the vault did not have the necessary information to run the job.</summary>
            DownloadJobIsIncompatible,

            /// <summary>Job being saved is not valid.</summary>
            VaultJobInvalid,

            /// <summary>Unable to save job.</summary>
            CannotSaveJobConfig,

            /// <summary>Cannot reregister an agent using an empty or null destination computer (IAgent).</summary>
            ReRegisterAsComputerIsNull,

            /// <summary>Failed to delete vault.</summary>
            DeleteVaultFailed,

            /// <summary>Test vault operation failed.</summary>
            TestVaultFailed,

            /// <summary>The vault you are trying to delete has job(s) associated with it.</summary>
            CannotDeleteVaultRegistrationAssociatedWithJob,

            /// <summary>Only names up to 64 characters are supported.</summary>
            AgentHostNameCannotExceedMaxLength,

            /// <summary>The vault Id provided in invalid.</summary>
            InvalidVaultId,

            /// <summary>Vault name is not set.</summary>
            VaultNameIsNullOrEmpty,

            /// <summary>Cannot save the specified vault because another copy of the vault have been registered with the same host, port, and username combination.</summary>
            CannotHaveDuplicateVaultRegistration,

            /// <summary>Target agent already has its vault</summary>
            TargetAgentAlreadyHasVaultRegistration,

            /// <summary>Vault does not support the type of agent specified</summary>
            VaultDoesNotSupportTheAgent,

            /// <summary>Cannot find the specified vault profile.</summary>
            CannotFindSpecifiedVaultProfile,

            /// <summary>Cannot find a computer that is registered in the specified vault profile that matches the host name specified in the agent settings.</summary>
            CannotFindComputerFromVaultThatHasMatchingHostName,

            /// <summary>Maximum vault name exceeded.</summary>
            VaultNameExceedsMaxLength
        }

        /// <summary>Message to be displayed that is in addition to the ReasonType message.</summary>
        private string message;

        /// <summary>
        /// Constructor. Initializes a new instance of VaultBusinessException with specific reason type and message.
        /// </summary>
        /// <param name="reasonType">The reason type.</param>
        /// <param name="message">A string that will be added to the message.</param>
        /// <param name="innerException">The inner exception.</param>
        public VaultBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            // May be null when built through the reason-only or inner-exception constructors; it
            // then becomes the single format argument for most reasons.
            this.message = message;
        }

        /// <summary>
        /// Constructor. Initializes a new instance of VaultBusinessException with specific reason type and inner exception.
        /// </summary>
        /// <param name="reasonType">The reason type.</param>
        /// <param name="innerException">The inner exception.</param>
        public VaultBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException)
        { }

        /// <summary>
        /// Constructor. Initializes a new instance of VaultBusinessException with specific reason type and message.
        /// </summary>
        /// <param name="reasonType">The reason type.</param>
        /// <param name="message">A string that will be added to the message.</param>
        public VaultBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        { }

        /// <summary>
        /// Constructor. Initializes a new instance of VaultBusinessException with specific reason type.
        /// </summary>
        /// <param name="reasonType">The reason type.</param>
        public VaultBusinessException(ReasonType reasonType)
            : this(reasonType, null, null)
        { }

        /// <summary>
        /// Objects used to format the message.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            // Each branch replaces this value, so the method never returns null.
            object[] messageFormatObjects = null;
            // The reason decides which values fill the placeholders of its message, so a reason
            // whose text has two placeholders needs its own case here.
            switch (Reason)
            {
                // The retry period range comes from the Vault limits rather than the caller's
                // message, so the text always shows the current bounds: minimum first, then
                // maximum.
                case ReasonType.InvalidRetryPeriod:
                    messageFormatObjects = new object[] { Vault.RETRY_PERIOD_MINIMUM_IN_MINUTES, Vault.RETRY_PERIOD_MAXIMUM_IN_MINUTES };
                    break;
                // Same pattern as the retry period, in seconds; the minimum fills the first
                // placeholder and the maximum the second.
                case ReasonType.InvalidRetryDelay:
                    messageFormatObjects = new object[] { Vault.RETRY_DELAY_MINIMUM_IN_SECONDS, Vault.RETRY_DELAY_MAXIMUM_IN_SECONDS };
                    break;
                // Every other reason gets the extra message as its only format argument, for texts
                // with a single placeholder such as the valid password characters; a text needing
                // more placeholders would have too few arguments here.
                default:
                    messageFormatObjects = new object[] { message };
                    break;
            }
            return messageFormatObjects;
        }
    }
}
