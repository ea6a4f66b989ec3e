namespace TalviVel.Shared.Constants
{
    public enum LiveObjectQueryOptionNames_VSPHERE
    {
        DATASTORE_ID
    }
}
