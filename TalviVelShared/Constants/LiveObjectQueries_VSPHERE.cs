namespace TalviVel.Shared.Constants
{
    public enum LiveObjectQueries_VSPHERE
    {
        GET_DATASTORE_LIST,
        GET_FOLDERLIST_FOR_DATASTORE,
        GET_HOST_LIST
    }
}
