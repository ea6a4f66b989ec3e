namespace TalviVel.Shared.Constants
{
    /// <summary>
    /// Starts at 1, so a status that does not parse (0) is none of these.
    /// </summary>
    public enum BackupVerificationStatus
    {
        BATCH_VERIFICATION_STARTED = 1,
        BATCH_VERIFICATION_PASSED,
        BATCH_VERIFICATION_FAILED,
        BATCH_STARTED,
        BATCH_COMPLETE,
        BATCH_CANCELLED,
        COMPLETED
    }
}
