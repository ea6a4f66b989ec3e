namespace TalviVel.WinCC.UserControls
{
    /// <summary>
    /// How the job to mount was picked: RemoteMount is a job of another computer, taken from a vault.
    /// </summary>
    public enum JobMountMode
    {
        RemoteMount
    }
}
