/*
 * Authentication choice between NT (0, the default) and SQL (1).
 */
namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
    public enum SQLAuthenticationType
    {
        NT = 0,
        SQL = 1
    }
}
