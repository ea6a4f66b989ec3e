namespace TalviVel.UI.Shared.DataAccess.Database
{
    /// <summary>
    /// Hash algorithms of the agent kit hashes; the names are stored as JSON keys.
    /// </summary>
    public enum HashAlgorithm
    {
        Sha256,
    }
}
