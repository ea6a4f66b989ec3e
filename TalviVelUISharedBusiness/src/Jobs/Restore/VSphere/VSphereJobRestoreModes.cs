namespace TalviVel.UI.Shared.Business.Jobs.Restore.VSphere
{
    public enum VSphereJobRestoreModes
    {
        VM = 0,
        VMDK,
        FILES_FOLDERS,
        RVMR
    }
}
