namespace TalviVel.Shared.Constants
{
    public enum LiveObjectsQueryOptionItems
    {
        HOST_UUID
    }
}
