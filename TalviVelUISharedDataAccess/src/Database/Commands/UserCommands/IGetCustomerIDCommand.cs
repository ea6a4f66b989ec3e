using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IGetCustomerIDCommand
    {
        Guid Execute(Guid agentId);
    }
}
