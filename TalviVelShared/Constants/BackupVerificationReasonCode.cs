namespace TalviVel.Shared.Constants
{
    public enum BackupVerificationReasonCode
    {

    }
}
