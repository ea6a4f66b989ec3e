using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadUserListCommand
    {
        ICollection<UserDto> Execute();
        ICollection<UserDto> Execute(Guid companyId);
    }
}
