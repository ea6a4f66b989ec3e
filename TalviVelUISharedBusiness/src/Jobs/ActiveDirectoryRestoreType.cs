/*
 * Active Directory restore kinds AUTH, NONAUTH and PRIMARY, numbered 0 to 2, with AUTH as the
 * default.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    public enum ActiveDirectoryRestoreType
    {
        AUTH,
        NONAUTH,
        PRIMARY
    }
}
