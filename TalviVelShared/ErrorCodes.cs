namespace TalviVel.Shared
{
    /// <summary>
    /// Agent error codes under the names the data access layer compares them by.
    /// </summary>
    public static class ErrorType
    {
        public const AgentStatusCodes.Errors ERR_JOB_NOT_FOUND = AgentStatusCodes.Errors.ERR_JOB_NOT_FOUND;
        public const AgentStatusCodes.Errors ERR_FEATURE_NOT_FOUND = AgentStatusCodes.Errors.ERR_FEATURE_NOT_FOUND;
        public const AgentStatusCodes.Errors ERR_NOT_SUPPORTED = AgentStatusCodes.Errors.ERR_NOT_SUPPORTED;
    }

    public static class BamsAgentErrors
    {
        public const AgentStatusCodes.Errors EvsAgentCustom = AgentStatusCodes.Errors.EvsAgentCustom;
        public const AgentStatusCodes.Errors EvsAgentUserCreationFailedUserAlreadyExists = AgentStatusCodes.Errors.EvsAgentUserCreationFailedUserAlreadyExists;
    }

    public static class BamsExceptionErrorCode
    {
        public const AgentStatusCodes.Errors CLOUDAGENT_E_UNKNOWN_CATALOG = AgentStatusCodes.Errors.CatalogNotFound;
    }
}
