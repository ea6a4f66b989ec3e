namespace TalviVel.Shared.Constants
{
    public enum SubsystemType
    {
        ActiveDirectory,
        ClusterDatabase
    }
}
