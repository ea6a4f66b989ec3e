using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace TalviVel.UI.Shared.Business
{

    /// <summary>Interface for accessing agent data.</summary>
    public interface IAgentRepository
    {

        /// <summary>Gets a list of agents that the user has access to.</summary>
        /// <param name="filter">Filter to use when checking for agents.</param>
        /// <returns>A read-only list of AgentReferences.</returns>
        ReadOnlyCollection<AgentReference> LoadAgentReferences(AgentReferenceFilter filter);

        /// <summary>Get list of agents by specified user without agent type filter.</summary>
        /// <param name="userId">Id of the user to get agents.</param>
        /// <returns>Retrieves a list of AgentInfo with minimal agent information for the specified user.</returns>
        ReadOnlyCollection<AgentInfo> LoadUserAgents(Guid userId);

        /// <summary>Get list of agents by specified user and agent type.</summary>
        /// <param name="userId">Id of the user to get agents.</param>
        /// <param name="agentType">Type of the agent to get list (directcloud, online backup, etc).</param>
        /// <returns>Retrieves a list of AgentInfo with minimal agent information for the specified user and agent type.</returns>
        ReadOnlyCollection<AgentInfo> LoadUserAgentsByAgentType(Guid userId, AgentType agentType);

        /// <summary>Loads a list of agents by company ID.</summary>
        /// <param name="companyId">The company Id that the agents belongs to.</param>
        /// <returns>Retrieves a list of AgentInfo with minimal agent information for the specified company.</returns>
        ReadOnlyCollection<AgentInfo> LoadCompanyAgents(Guid companyId);

        /// <summary>Loads a list of agents by company IDs.</summary>
        /// <param name="companyIds">The company Ids that the agents belongs to.</param>
        /// <returns>Retrieves a list of AgentInfo with minimal agent information for the specified companies.</returns>
        ReadOnlyCollection<AgentInfo> LoadCompanyAgents(List<Guid> companyIds);

        /// <summary> Load Agent information given agent ID</summary>
        /// <param name="agentId">unique identifier for agent</param>
        /// <returns>Agent information</returns>
        AgentInfo LoadAgent(Guid agentId);

        /// <summary>Determines if the specified agent is available to the customer.</summary>
        /// <param name="agentReference">An reference to the agent.</param>
        /// <returns>True if the agent is available; false otherwise.</returns>
        bool IsAgentAvailable(AgentReference agentReference);

        /// <summary>
        /// Updates the agent list for a user
        /// </summary>
        /// <param name="userId">The user Id.</param>
        /// <param name="agentIds">The agent Ids.</param>
        void SaveUserAgents(Guid userId, IEnumerable<Guid> agentIds);

        /// <summary>
        /// Deletes agents
        /// </summary>
        /// <param name="agentIds">The agent Ids.</param>
        void DeleteAgents(IEnumerable<Guid> agentIds);

        /// <summary>Create new virtual agent.</summary>
        /// <param name="clusterHostAgentId">The agent ID of the cluster host that the virtual agent will be registered to.</param>
        /// <param name="virtualAgentId">The agent ID of the new virtual agent.</param>
        /// <param name="systemName">The system name of the new virtual agent.</param>
        /// <param name="authKey">The authentication key to use.</param>
        /// <param name="certificate">The public key certificate to use.</param>
        /// <param name="publicKeyHash">The public key hash to use.</param>
        void CreateNewVirtualAgent(Guid clusterHostAgentId, Guid virtualAgentId, string systemName, byte[] authKey, byte[] certificate, byte[] publicKeyHash);

        /// <summary>
        /// Loads a user's agents of one type, filtered by status and deletion status, with the
        /// requested detail level.
        /// </summary>
        ReadOnlyCollection<AgentInfo> LoadUserAgentsByTypeAndStatus(Guid userId, AgentType agentType, List<DataAccess.AgentStatusFilter> agentStatuses, List<DataAccess.AgentDeletionStatusFilter> deletonStatuses, AgentListVerbosity verbosity);

        /// <summary>
        /// Same as the user variant, but scoped to a set of companies.
        /// </summary>
        ReadOnlyCollection<AgentInfo> LoadCompanyAgentsByTypeAndStatus(List<Guid> companyIds, AgentType agentType, List<DataAccess.AgentStatusFilter> agentStatuses, List<DataAccess.AgentDeletionStatusFilter> deletonStatuses, AgentListVerbosity verbosity);

        AgentGroupInfo LoadAgentGroupById(Guid agentGroupId);

        /// <summary>
        /// Looks a group up by name under a parent group. The user and company arguments are
        /// optional.
        /// </summary>
        AgentGroupInfo LoadAgentGroupByName(string name, Guid parentGroupId, Guid? userId, Guid? companyId);

        Guid SaveAgentGroup(AgentGroupInfo agentGroup);

        void DeleteAgentGroup(Guid agentGroupId);

        List<AgentGroupInfo> LoadAgentGroupListByCompanyIds(List<Guid> companyIds);

        void AssignAgentsToAgentGroups(List<Guid> agentIds, List<Guid> agentGroupIds);

        void UnassignAgentsFromAgentGroups(List<Guid> agentIds, List<Guid> agentGroupIds);

        /// <summary>
        /// Marks agents as deleted rather than removing them. MarkAgentsAsUndeleted reverses this.
        /// </summary>
        void MarkAgentAsDeleted(Guid agentId);
        void MarkAgentsAsDeleted(IReadOnlyCollection<Guid> agentIds);

        void MarkAgentsAsUndeleted(IReadOnlyCollection<Guid> agentIds);

        ReadOnlyCollection<Guid> LoadUserIDListByAgentID(Guid agentID);

        /// <summary>
        /// Checks whether the given id may access the agent.
        /// </summary>
        bool CanAccessAgent(Guid guid, Guid agentId);

        int LoadTotalNumberOfAgents(bool excludeOfflineAgents);

        /// <summary>
        /// Loads the configured AMP servers.
        /// </summary>
        ReadOnlyCollection<AMPServer> LoadAMPServers();

        void MoveAgentsToAnotherCompany(IEnumerable<Guid> agentIds, Guid companyId);

        /// <summary>
        /// Tells whether an upgrade attempt has already started for the agent.
        /// </summary>
        bool IsUpgradeAttemptStarted(Guid agentId);
    }
}
