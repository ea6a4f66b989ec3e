using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadEnvironmentCommand
    {
        EnvironmentDto Execute(Guid environmentId);
    }
}
