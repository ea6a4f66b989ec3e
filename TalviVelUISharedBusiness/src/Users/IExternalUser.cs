/*
 * A user with an external user id and a nullable flag for external password changes.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Users
{
    public interface IExternalUser : IUser
    {
        string ExternalUserId { get; set; }
        bool? ExternalUserPasswordChanged { get; set; }
    }
}
