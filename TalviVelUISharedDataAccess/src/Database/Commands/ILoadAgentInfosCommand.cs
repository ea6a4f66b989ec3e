namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Collections.Generic;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ILoadAgentInfosCommand
    {
        List<AgentInfoDto> Execute(AgentInfoFilter filter, Guid id);
        List<AgentInfoDto> Execute(AgentInfoFilter filter, Guid id, bool includeDeleted);
        List<AgentInfoDto> Execute(List<Guid> companyIds);
        List<AgentInfoDto> Execute(Guid userId, string agentTypeString);
        List<AgentInfoDto> Execute(Guid userId, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity);
        List<AgentInfoDto> Execute(List<Guid> companyIds, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity);
    }
}
