namespace TalviVel.Shared.Constants
{
    public enum LiveObjectsNamedListItems
    {
        HostUuids
    }
}
