namespace TalviVel.Shared.Constants
{
    public enum ScheduleOperationType
    {
        TransferToVault
    }
}
