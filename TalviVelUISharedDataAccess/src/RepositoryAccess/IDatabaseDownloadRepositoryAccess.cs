namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    /// <summary>
    /// Download access through the database; callers use the class directly.
    /// </summary>
    public interface IDatabaseDownloadRepositoryAccess
    {
    }
}
