using System;
using System.Collections;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the Agents(s) in the Repository
    /// </summary>
    public interface IAgentRepositoryAccess
    {
        /// <summary>
        /// Returns agent ids only, not AgentInfoDto records. The filter picks which agents are
        /// included, as AgentReferenceFilter describes.
        /// </summary>
        List<Guid> LoadAgentReferences(AgentReferenceFilter filter);

        /// <summary>
        /// Load all of the agent info for a specific agent or for the agents
        /// of a specific user or company
        /// </summary>
        /// <param name="filter">Which kind of ID is the id supposed to be</param>
        /// <param name="id">The company, user or agent id</param>
        /// <returns>A list of AgentInfoDtos</returns>
        List<AgentInfoDto> LoadAgentInfos(AgentInfoFilter filter, Guid id);

        /// <summary>
        /// Load all of the agent info for a specific agent or for the agents
        /// of a specific user or company, including those flagged as deleted
        /// </summary>
        /// <param name="filter">Which kind of ID is the id supposed to be</param>
        /// <param name="id">The company, user or agent id</param>
        /// <returns>A list of AgentInfoDtos</returns>
        List<AgentInfoDto> LoadAgentInfosIncludeDeleted(AgentInfoFilter filter, Guid id);

        /// <summary>
        /// Load all of the agent info for the list of company Ids
        /// </summary>
        /// <param name="companyIds">The list of Company Ids to filter against</param>
        /// <returns>A list of AgentInfoDtos</returns>
        List<AgentInfoDto> LoadAgentInfos(List<Guid> companyIds);

        /// <summary>
        /// Load all of the agent info for the agents
        /// of a specific user and type
        /// </summary>
        /// <param name="userId">The User Id to filter by</param>
        /// <param name="agentTypeString">The desired agent type</param>
        /// <returns>A list of AgentInfoDtos</returns>
        List<AgentInfoDto> LoadUserAgentInfosByAgentType(Guid userId, string agentTypeString);

        /// <summary>
        /// Loads the agent retention settings.
        /// </summary>
        /// <param name="agentId">The agent id.</param>
        /// <returns></returns>
        IList<AgentRetentionSettingsDto> LoadAgentRetentionSettings(Guid agentId);

        /// <summary>
        /// Determines whether the agent is available.
        /// </summary>
        /// <param name="agentId">The agent id.</param>
        /// <returns>
        /// 	<c>true</c> if [is agent available] [the specified agent id]; otherwise, <c>false</c>.
        /// </returns>
        bool IsAgentAvailable(Guid agentId);

        /// <summary>
        /// Saves the user agents.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="agentIds">The agent ids.</param>
        void SaveUserAgents(Guid userId, IEnumerable<Guid> agentIds);

        /// <summary>
        /// Delete an agent from the repository
        /// </summary>
        /// <param name="agentIds">The agents to delete</param>
        void DeleteAgents(IEnumerable<Guid> agentIds);

        /// <summary>
        /// Create the repository entry for this new virtual agent
        /// </summary>
        /// <param name="clusterHostAgentId">The id of the agent hosting this virtual agent</param>
        /// <param name="virtualAgentId">The id of the newly created virtual agent</param>
        /// <param name="systemName">The system name the virtual agent was created with</param>
        /// <param name="certificate">The certificate given to us when the virtual agent was created</param>
        /// <param name="authKey">The auth key given to us when the virtual agent was created</param>
        /// <param name="publicKeyHash">The bytes for the public key for the new virtual agent</param>
        void CreateNewVirtualAgent(Guid clusterHostAgentId, Guid virtualAgentId, string systemName, byte[] certificate, byte[] authKey, byte[] publicKeyHash);

        /// <summary>
        /// Deletes the agent retention settings.
        /// </summary>
        /// <param name="agentRetentionSettingsId">The agent retention settings id.</param>
        void DeleteAgentRetentionSettings(UInt32 agentRetentionSettingsId);

        /// <summary>
        /// Saves the agent retention settings.
        /// </summary>
        /// <param name="retentionSettings">The retention settings.</param>
        /// <param name="agentId">The agent id.</param>
        /// <param name="agentRetentionSettingsId">The agent retention settings id.</param>
        void SaveAgentRetentionSettings(RetentionSettings retentionSettings, Guid agentId, uint agentRetentionSettingsId);

        /// <summary>
        /// Load all of the agent info for the agents
        /// of a specific user and type
        /// </summary>
        /// <param name="userId">The User Id to filter by</param>
        /// <param name="agentTypeString">The desired agent type</param>
        /// <param name="agentStatuses"></param>
        /// <param name="deletionStatuses"></param>
        /// <param name="verbosity"></param>
        /// <returns>A list of AgentInfoDtos</returns>
        List<AgentInfoDto> LoadUserAgentInfosByTypeAndStatus(Guid userId, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity);

        /// <summary>
        /// Load all of the agent info for the agents
        /// of a specific company and type
        /// </summary>
        /// <param name="companyIds">The Company Ids to filter by</param>
        /// <param name="agentTypeString">The desired agent type</param>
        /// <param name="agentStatuses"></param>
        /// <param name="deletionStatuses"></param>
        /// <param name="verbosity"></param>
        /// <returns>A list of AgentInfoDtos</returns>
        List<AgentInfoDto> LoadCompanyAgentInfosByTypeAndStatus(List<Guid> companyIds, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity);

        /// <summary>
        /// Loads the agent group.
        /// </summary>
        /// <param name="agentGroupId">The agent group id.</param>
        /// <returns></returns>
        AgentGroupDto LoadAgentGroupById(Guid agentGroupId);

        /// <summary>
        /// Loads the agent group by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="parentGroupId"></param>
        /// <param name="userId">The user id</param>
        /// <param name="companyId">The company id</param>
        /// <returns></returns>
        AgentGroupDto LoadAgentGroupByName(string name, Guid parentGroupId, Guid? userId, Guid? companyId);

        /// <summary>
        /// Saves the agent group.
        /// </summary>
        /// <param name="agentGroup">The agent group.</param>
        /// <returns></returns>
        Guid SaveAgentGroup(AgentGroupDto agentGroup);

        /// <summary>
        /// Deletes an agent group from the repository.
        /// </summary>
        /// <remarks>
        /// When you delete an agent group, be sure to delete agent group assignments
        /// before attempting to delete the group, otherwise SQL referential constraints
        /// will prevent the group from being deleted, which is what they should do.
        /// </remarks>
        /// <param name="agentGroupId">The agent group id.</param>
        void DeleteAgentGroup(Guid agentGroupId);

        /// <summary>
        /// Loads all the Agent Group list for given company ids.
        /// </summary>
        /// <param name="companyIds"></param>
        /// <returns></returns>
        List<AgentGroupDto> LoadAgentGroupListByCompanyIds(List<Guid> companyIds);

        /// <summary>
        /// Assigns the agents to agent groups.
        /// </summary>
        /// <param name="agentIds">The agent ids.</param>
        /// <param name="agentGroupIds">The agent group ids.</param>
        void AssignAgentsToAgentGroups(List<Guid> agentIds, List<Guid> agentGroupIds);

        /// <summary>
        /// Unassigns the agents from agent groups.
        /// </summary>
        /// <param name="agentIds">The agent ids.</param>
        /// <param name="agentGroupIds">The agent group ids.</param>
        void UnassignAgentsFromAgentGroups(List<Guid> agentIds, List<Guid> agentGroupIds);

        /// <summary>
        /// Marks the agent as deleted.
        /// </summary>
        /// <param name="agentId">The agent id.</param>
        void MarkAgentAsDeleted(Guid agentId);

       /// <summary>
        /// Marks the agents as deleted.
        /// </summary>
        /// <param name="agentIds">The agent ids.</param>
        void MarkAgentsAsDeleted(IEnumerable<Guid> agentIds);

        /// <summary>
        /// Marks the agents as undeleted.
        /// </summary>
        /// <param name="agentIds">The agent ids.</param>
        void MarkAgentsAsUndeleted(IEnumerable<Guid> agentIds);

        /// <summary>
        /// Marks the agent as rebootRequired.
        /// </summary>
        /// <param name="agentId"></param>
        void MarkAgentAsRebootRequired(Guid agentId);

        /// <summary>
        /// Load all agent id that associate with provided user ids
        /// </summary>
        /// <param name="agentID"></param>
        /// <returns></returns>
        IEnumerable<Guid> LoadUserIDListByAgentID(Guid agentID);

        /// <summary>
        /// Check weather user can access the agent
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="agentId"></param>
        /// <returns></returns>
        bool CanAccessAgent(Guid userId, Guid agentId);

        /// <summary>
        /// Returns total number of agents in the server.
        /// </summary>
        /// <param name="excludeOfflineAgents">Whether the agents offline should be excluded in the count.</param>
        /// <returns></returns>
        int LoadTotalNumberOfAgents(bool excludeOfflineAgents);

        /// <summary>
        /// Retrieves a list of AMP Server DTOs.
        /// </summary>
        /// <returns></returns>
        List<AMPServerDto> LoadAmpServers();

        /// <summary>
        /// Deleting the custom Command and all associated References from CommandAgent Mapping table.
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="agentId"></param>
        /// <returns></returns>
        void DeleteCustomCommand(Guid commandId, Guid agentId);

        /// <summary>
        /// Return true if agent already exits in Cloudvault DB.
        /// </summary>
        /// <param name="agentId"></param>
        /// <returns></returns>
        bool AgentExists(Guid agentId);

        /// <summary>
        /// Moves agents from one company to another
        /// </summary>
        /// <param name="agentIds">An enumerable of agent Ids to move</param>
        /// <param name="companyId">the company Id to move the agents to</param>
        void MoveAgentsToAnotherCompany(IEnumerable<Guid> agentIds, Guid companyId);

        /// <summary>
        /// Returns the stored vault settings for one agent from the repository, without contacting
        /// the live agent.
        /// </summary>
        List<VaultSettings> LoadVaultSettingsForAgent(Guid agentId);

        /// <summary>Loads agents upgrade statistiscs filtered by companies</summary>
        /// <param name="agentUpgradeId"></param>
        /// <param name="companyGuids">optional, if null or empty - returns all</param>
        /// <returns></returns>
        Dictionary<Guid, CompanyAgentUpgradeStatistics> LoadCompanyAgentsUpgradeStatisticsForUpgradeKitCommand(Guid agentUpgradeId, IEnumerable<Guid> companyGuids = null);

        /// <summary>
        /// Paired with IsUpgradeAttemptStarted for the same agent id. Call it once an attempt ends
        /// so the started state does not linger.
        /// </summary>
        void ReportUpgradeAttemptFinished(Guid agentId);
        /// <summary>
        /// Reports whether an upgrade attempt has been started for the agent and not yet reported
        /// finished through ReportUpgradeAttemptFinished.
        /// </summary>
        bool IsUpgradeAttemptStarted(Guid agentId);
        /// <summary>
        /// Nullable result, so a caller must handle the case where no rate is returned rather than
        /// assuming a number.
        /// </summary>
        double? UpdateHighestSkippedRate(Guid agentId);
        /// <summary>
        /// skippedRateLifeDurationInDays is measured in days. With 7, for example, rates recorded
        /// more than seven days ago count as expired.
        /// </summary>
        void ClearExpiredJobSkippedRate(Guid agentId, int skippedRateLifeDurationInDays);
    }
}
