using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadUserByExternalIdCommand
    {
        UserDto Execute(string externalUserId);
    }
}
