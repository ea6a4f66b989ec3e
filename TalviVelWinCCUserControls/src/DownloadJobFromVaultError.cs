namespace TalviVel.WinCC.UserControls
{
    /// <summary>
    /// The step that failed while a job was downloaded from a vault to the agent.
    /// </summary>
    public enum DownloadJobFromVaultError
    {
        DeleteJobFailed,
        DownloadJobFailed,
        InvalidJobTypeForAgent
    }
}
