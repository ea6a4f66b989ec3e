namespace TalviVel.Shared.Constants
{
    public enum CompressionLevelType
    {
        Faster,
        Smaller,
        Maximum
    }
}
