namespace TalviVel.WinCC.UserControls
{
    /// <summary>
    /// The step that failed while the information of a job picked from a vault was loaded.
    /// </summary>
    public enum LoadJobInfoError
    {
        LoadJobFailed,
        LoadSafesetsFailed,
        LoadVaultFailed
    }
}
