namespace TalviVel.Shared.Constants
{
    public enum LiveFeatures
    {
        CBFS_AVAILABILITY,
        EXCHANGE_FILE_ANSI_MAPI_AVAILABILITY,
        EXCHANGE_SERVER_MAPI_AVAILABILITY,
        HYPERV_AVAILABILITY
    }
}
