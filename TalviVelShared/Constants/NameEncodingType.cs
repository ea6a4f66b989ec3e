namespace TalviVel.Shared.Constants
{
    public enum NameEncodingType
    {
        PER_SEGMENT
    }
}
