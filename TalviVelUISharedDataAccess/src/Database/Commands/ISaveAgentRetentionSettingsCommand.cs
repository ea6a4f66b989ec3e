using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveAgentRetentionSettingsCommand
    {
        void Execute(RetentionSettings soapRetentionSettings, Guid agentId, uint agentRetentionSettingsId);
    }
}
