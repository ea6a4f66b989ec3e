namespace TalviVel.Shared.Constants
{
    public enum LiveFeatureType
    {
        LIVE_OPTIONS_TYPE_SCHEDULEABLE_FILES
    }
}
