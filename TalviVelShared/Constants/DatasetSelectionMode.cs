namespace TalviVel.Shared.Constants
{
    public enum DatasetSelectionMode
    {
        EXCLUDE,
        Exclude,
        INCLUDE,
        Include
    }
}
