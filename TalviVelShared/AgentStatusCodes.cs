namespace TalviVel.Shared
{
    using System.Collections.Generic;
    using TalviVel.Shared.Constants;

    /// <summary>
    /// Status codes the agent reports in <c>Result.status</c>; the names are used as message IDs.
    /// </summary>
    public class AgentStatusCodes
    {
        public enum Errors
        {
            GENERAL_RECORD_NOT_FOUND = -100,
            PROCESS_WITH_GIVEN_PID_FOUND_IN_PS_LIST = -101,
            ERR_JOB_NOT_FOUND = -102,
            ERR_FEATURE_NOT_FOUND = -103,
            ERR_NOT_SUPPORTED = -104,
            AccessDenied = -110,
            InvalidParameters = -400,
            INVALID_DIGITAL_SIGNATURE_WRONG = -500,
            FailedSignatureComparison = -501,
            SignatureVerificationFailed = -502,
            BACKUP_REPOSITORY_CANNOT_CREATE = -607,
            BACKUP_REPOSITORY_ALREADY_EXISTS = -614,
            VaultProfileCannotRegisterAgent = -620,
            VaultProfileFailedToConnectToDMA = -621,
            RegistrationProcessVaultUnsupportedAgent = -622,
            CatalogNotFound = -701,
            ENVIRONMENT_CONFIGURATION_CONNECTION_FAILED = -800,
            VerifyCredentialsInvalidCredentials = -900,
            VerifyCredentialsInsufficientPermissions = -901,
            VerifyCredentialsConnectionOrLoginTimedout = -902,
            VerifyCredentialsInstanceOffline = -903,
            VerifyCredentialsConsumerUnsupported = -904,
            VerifyCredentialsMethodUnsupported = -905,
            EvsAgentCustom = -1000,
            EvsAgentUserCreationFailedUserAlreadyExists = -1001
        }

        public enum Warnings
        {
        }

        /// <summary>
        /// Describes one argument of a status code message.
        /// </summary>
        public class Pair
        {
            public StatusParameterType Type;
            public string SubType;
        }

        /// <summary>
        /// Describes the arguments of a status code, so that IDs among them can be formatted.
        /// None of the codes above takes an ID argument, so the list is empty.
        /// </summary>
        public static List<Pair> argumentLookup(int statusCode)
        {
            return new List<Pair>();
        }
    }
}
