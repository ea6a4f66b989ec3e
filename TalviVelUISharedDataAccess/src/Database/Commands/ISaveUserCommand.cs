using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveUserCommand
    {
        SaveUserResult Execute(UserDto userDto);
    }
}
