namespace TalviVel.Shared.BusinessLogicLayer
{
    public static class ErrorCode
    {
        public const AgentStatusCodes.Errors ID_CATALOG_NOT_FOUND = AgentStatusCodes.Errors.CatalogNotFound;
    }
}
