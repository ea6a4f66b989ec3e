using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IValidateJobConfigurationCommand
    {
        void Execute(Guid agentId, TalviVel.Shared.AgentAPI.SOAP.JobConfig jobConfig, bool isNew);
    }
}
