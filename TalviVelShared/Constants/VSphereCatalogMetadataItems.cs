namespace TalviVel.Shared.Constants
{
    public enum VSphereCatalogMetadataItems
    {
        BackupApplications,
        OperatingSystem,
        RecoveryAppliance
    }
}
