namespace TalviVel.Shared.Constants
{
    public enum BackupEntireMachineSelectionPrefix
    {
        DriveLetterPrefix,
        FileSystemPrefix,
        LocalDrive,
        backupEntireMachine,
        Volume,
        Image
    }
}
