namespace TalviVel.Shared.Constants
{
    public enum CredentialConsumer
    {
        Unknown,
        NotApplicable,
        BACKUP,
        INVALID,
        MSSQL,
        MSSQLWIN,
        VMWARE,
        WebCC
    }
}
