using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadSystemInfoCommand
    {
        SystemInfo Execute(Guid agentId);
    }
}
