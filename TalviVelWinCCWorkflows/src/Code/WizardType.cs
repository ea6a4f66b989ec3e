namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Kind of WinCC wizard. ComBridge returns the restore wizard's type to the host as its process
    /// mode, so Backup, Restore and Mount carry the host's values for backup, restore and mount.
    /// </summary>
    public enum WizardType
    {
        Backup = 0,
        Restore = 1,
        Mount = 21,
        WinCCMount,
        SelectJobToRestore
    }

    /// <summary>
    /// Restore modes of a plugin: the part before "__" names the plugin, the part after it the
    /// mode; SharedResource holds each mode's text as WizardMode_Restore_&lt;mode&gt;.
    /// </summary>
    public enum WizardMode
    {
        UNKNOWN__,
        SQL_2012__SQL,
        SQL_2012__FILE,
        SQL_2012__MOUNT,
        VOLUMEIMAGE__APP,
        VOLUMEIMAGE__MOUNT
    }

    /// <summary>
    /// What the vSphere restore wizard restores: whole virtual machines, virtual disk files, or
    /// files and folders through a share.
    /// </summary>
    public enum RestoreMode
    {
        VM,
        VMDK,
        FILE
    }

    public enum DestinationHostType
    {
        Original,
        Alternate
    }
}
