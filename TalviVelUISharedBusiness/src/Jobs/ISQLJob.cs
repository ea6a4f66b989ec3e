/*
 * A SQL job that reports whether wildcard database selection is supported.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    public interface ISQLJob : IJob
    {
        bool SupportSQLDatabaseWildcardsSelection { get; }
    }
}
