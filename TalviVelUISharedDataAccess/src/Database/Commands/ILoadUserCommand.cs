using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadUserCommand
    {
        UserDto Execute(Guid userId);
        UserDto Execute(string userName);
    }
}
