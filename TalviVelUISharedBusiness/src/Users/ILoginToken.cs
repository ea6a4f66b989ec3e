/*
 * Exposes a login token string publicly. An internal sub-interface also converts the token to a
 * LoginTokenDto.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Users
{
    public interface ILoginToken
    {
        string LoginTokenString { get; }
    }

    internal interface ILoginTokenInternal : ILoginToken
    {
        LoginTokenDto ToDataTransferObject();
    }
}
