namespace TalviVel.Shared.Constants
{
    public enum LiveObjectTypes_VSPHERE
    {
        Datastore,
        Host
    }
}
