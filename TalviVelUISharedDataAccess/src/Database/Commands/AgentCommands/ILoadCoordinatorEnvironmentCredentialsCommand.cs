using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public interface ILoadCoordinatorEnvironmentCredentialsCommand
    {
        IList<EnvironmentCredentialsDto> Execute(Guid coordinatorId);
    }
}
