/*
 * Agent repository that mostly hands each call to a command object obtained from IDatabaseFactory
 * and runs it at once. The reboot flag, upgrade statistics and upgrade-started flag go to
 * IWebCcDatabase instead. Little logic lives here. A few methods check their arguments first, and
 * CreateNewVirtualAgent looks up its cluster host before creating the agent. The two bulk mark
 * methods wrap their loops in a TransactionScope so that all rows change or none do.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Database.Commands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess
{
	/// <summary>
	/// Provides access to Agent Repository via the Database
	/// </summary>
	public class DatabaseAgentRepositoryAccess : IAgentRepositoryAccess
	{
		/// <summary>
		/// Each method asks the factory for its command and calls Execute straight away; no command
		/// is kept between calls.
		/// </summary>
		private readonly IDatabaseFactory databaseFactory;

		/// <summary>
		/// Used only for the operations the factory commands don't cover here: reboot-required
		/// marking, upgrade statistics and the ad hoc upgrade-started flag.
		/// </summary>
		private readonly IWebCcDatabase webCcDatabase;

		/// <summary>
		/// Both dependencies are built from the "WebCC.Sql.Connection" entry; if that entry is
		/// missing, reading ConnectionString on the null entry throws NullReferenceException.
		/// </summary>
		public DatabaseAgentRepositoryAccess()
			: this( new SqlServerDatabaseFactory( ConfigurationManager.ConnectionStrings["WebCC.Sql.Connection"].ConnectionString ),
					new WebCcDatabase( ConfigurationManager.ConnectionStrings["WebCC.Sql.Connection"].ConnectionString ) )
		{
		}

		public DatabaseAgentRepositoryAccess( IDatabaseFactory databaseFactory, IWebCcDatabase webCcDatabase )
		{
			if (databaseFactory == null)
			{
				throw new ArgumentNullException( "databaseFactory" );
			}
			if (webCcDatabase == null)
			{
				throw new ArgumentNullException("webCcDatabase");
			}

			this.databaseFactory = databaseFactory;
			this.webCcDatabase = webCcDatabase;
		}

		public List<Guid> LoadAgentReferences( AgentReferenceFilter filter )
		{
			return databaseFactory.GetLoadAgentReferencesCommand().Execute( filter );
		}

		public List<AgentInfoDto> LoadAgentInfos( AgentInfoFilter filter, Guid id )
		{
			return databaseFactory.GetLoadAgentInfosCommand().Execute( filter, id );
		}

		/// <summary>
		/// Same command as LoadAgentInfos(filter, id), with true as the extra third argument.
		/// </summary>
		public List<AgentInfoDto> LoadAgentInfosIncludeDeleted(AgentInfoFilter filter, Guid id)
		{
			return databaseFactory.GetLoadAgentInfosCommand().Execute( filter, id, true );
		}

		public List<AgentInfoDto> LoadAgentInfos( List<Guid> companyIds )
		{
			return databaseFactory.GetLoadAgentInfosCommand().Execute( companyIds );
		}

		public List<AgentInfoDto> LoadUserAgentInfosByAgentType( Guid userId, string agentTypeString )
		{
			return databaseFactory.GetLoadAgentInfosCommand().Execute( userId, agentTypeString );
		}

		/// <summary>
		/// Virtual, so a subclass can replace the availability lookup.
		/// </summary>
		public virtual bool IsAgentAvailable( Guid agentId )
		{
			return databaseFactory.GetGetAgentAvailabilityCommand().Execute( agentId );
		}

		public void SaveUserAgents( Guid userId, IEnumerable<Guid> agentIds )
		{
			// Only null is rejected; an empty sequence is passed on to the command unchanged.
			if (agentIds == null)
			{
				throw new ArgumentNullException("agentIds");
			}

			databaseFactory.GetSaveUserAgentCommand().Execute( userId, agentIds );
		}

		public void DeleteAgents( IEnumerable<Guid> agentIds )
		{
			if (agentIds == null)
			{
				throw new ArgumentNullException("agentIds");
			}

			databaseFactory.GetDeleteUserAgentsCommand().Execute( agentIds );
		}

		public void CreateNewVirtualAgent( Guid clusterHostAgentId, Guid virtualAgentId, string systemName, byte[] authKey, byte[] certificate, byte[] publicKeyHash )
		{
			// Guid.Empty counts as missing for both agent ids; systemName may be neither null nor
			// empty. The key, certificate and hash arrays are not checked here.
			if (clusterHostAgentId == default(Guid))
			{
				throw new ArgumentNullException( "clusterHostId" );
			}

			if (virtualAgentId == default(Guid))
			{
				throw new ArgumentNullException( "virtualAgentId" );
			}

			if (String.IsNullOrEmpty( systemName ))
			{
				throw new ArgumentNullException( "systemName" );
			}

			// Exactly one matching cluster host is required: zero or several matches throw
			// ArgumentException. The whole host DTO, not just its id, is then handed to the create
			// command.
			var clusterHostAgentListResult = this.LoadAgentInfos( AgentInfoFilter.Agent, clusterHostAgentId );

			if (clusterHostAgentListResult == null || clusterHostAgentListResult.Count != 1)
				throw new ArgumentException( "Can't find a cluster host agent", "clusterHostId" );

			var clusterAgent = clusterHostAgentListResult[0];
			databaseFactory.GetCreateNewVirtualServerCommand().Execute( clusterAgent, virtualAgentId, systemName, authKey, certificate, publicKeyHash );
		}

		public IList<AgentRetentionSettingsDto> LoadAgentRetentionSettings( Guid agentId )
		{
			return databaseFactory.GetLoadAgentRetentionSettingsListCommand().Execute( agentId );
		}

		public void DeleteAgentRetentionSettings( uint agentRetentionSettingsId )
		{
			databaseFactory.GetDeleteAgentRetentionSettingsCommand().Execute( agentRetentionSettingsId );
		}

		public void SaveAgentRetentionSettings( RetentionSettings retentionSettings, Guid agentId, uint agentRetentionSettingsId )
		{
			databaseFactory.GetSaveAgentRetentionSettingsCommand().Execute( retentionSettings, agentId, agentRetentionSettingsId );
		}

		public List<AgentInfoDto> LoadUserAgentInfosByTypeAndStatus( Guid userId, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity )
		{
			return databaseFactory.GetLoadAgentInfosCommand().Execute( userId, agentTypeString, agentStatuses, deletionStatuses, verbosity );
		}

		public List<AgentInfoDto> LoadCompanyAgentInfosByTypeAndStatus(List<Guid> companyIds, string agentTypeString, List<AgentStatusFilter> agentStatuses, List<AgentDeletionStatusFilter> deletionStatuses, AgentListVerbosity verbosity )
		{
			return databaseFactory.GetLoadAgentInfosCommand().Execute( companyIds, agentTypeString, agentStatuses, deletionStatuses, verbosity );
		}

		public AgentGroupDto LoadAgentGroupById(Guid agentGroupId)
		{
			return databaseFactory.GetLoadAgentGroupByIdCommand().Execute(agentGroupId);
		}

		public AgentGroupDto LoadAgentGroupByName( String name, Guid parentGroupId, Guid? userId, Guid? companyId )
		{
			return databaseFactory.GetLoadAgentGroupByNameCommand().Execute( name, parentGroupId, userId, companyId );
		}

		public Guid SaveAgentGroup( AgentGroupDto agentGroup )
		{
			return databaseFactory.GetSaveAgentGroupCommand().Execute(agentGroup);
		}

		public void DeleteAgentGroup( Guid agentGroupId )
		{
			databaseFactory.GetDeleteAgentGroupCommand().Execute( agentGroupId );
		}

		public List<AgentGroupDto> LoadAgentGroupListByCompanyIds( List<Guid> companyIds )
		{
			return databaseFactory.GetLoadAgentGroupListByCompanyIdsCommand().Execute( companyIds );
		}

		public void AssignAgentsToAgentGroups(List<Guid> agentIds, List<Guid> agentGroupIds)
		{
			databaseFactory.GetAssignAgentsToAgentGroupsCommand().Execute(agentIds, agentGroupIds);
		}

		public void UnassignAgentsFromAgentGroups(List<Guid> agentIds, List<Guid> agentGroupIds)
		{
			databaseFactory.GetUnassignAgentsFromAgentGroupsCommand().Execute(agentIds, agentGroupIds);
		}

		public void MarkAgentAsDeleted( Guid agentId )
		{
			databaseFactory.GetMarkAgentForDeleteCommand().Execute( agentId );
		}

		public void MarkAgentsAsDeleted(IEnumerable<Guid> agentIds)
		{
			// Each mark command whose connection opens inside this scope enlists in the ambient
			// transaction. If any Execute throws, the scope is disposed without Complete and every
			// change is rolled back.
			using (var scope = new TransactionScope())
			{
				foreach (Guid agentId in agentIds)
				{
					databaseFactory.GetMarkAgentForDeleteCommand().Execute( agentId );
				}

				// Complete must come after the whole loop. Disposing the scope without it aborts
				// the transaction.
				scope.Complete();
			}
		}

		public void MarkAgentsAsUndeleted(IEnumerable<Guid> agentIds)
		{
			// Same all-or-nothing pattern as MarkAgentsAsDeleted, using the undelete command.
			using (var scope = new TransactionScope())
			{
				foreach (Guid agentId in agentIds)
				{
					databaseFactory.GetMarkAgentForUndeleteCommand().Execute( agentId );
				}

				scope.Complete();
			}
		}

		public IEnumerable<Guid> LoadUserIDListByAgentID( Guid agentID )
		{
			return databaseFactory.GetLoadUserIDListByAgentIDCommand().Execute( agentID );
		}

		public bool CanAccessAgent( Guid userId, Guid agentId )
		{
			// The command takes agentId before userId, the reverse of this method's parameters.
			// Any result other than AgentAccess.Granted yields false.
			return databaseFactory.GetCheckAgentAccessCommand().Execute( agentId, userId ) == AgentAccess.Granted;
		}


		public int LoadTotalNumberOfAgents( bool excludeOfflineAgents )
		{
			return databaseFactory.GetLoadTotalNumberOfAgentsCommand().Execute( excludeOfflineAgents );
		}

		public List<AMPServerDto> LoadAmpServers()
		{
			return databaseFactory.GetLoadAmpServersCommand().Execute();
		}

		public void DeleteCustomCommand(Guid commandId, Guid agentId)
		{
			databaseFactory.GetDeleteCustomCommandCommand().Execute( commandId, agentId );
		}

		public bool AgentExists( Guid agentId )
		{
			return databaseFactory.GetAgentExistsCommand().Execute( agentId );
		}

		public void MoveAgentsToAnotherCompany(IEnumerable<Guid> agentIds, Guid companyId)
		{
			databaseFactory.GetMoveAgentsToAnotherCompanyCommand().Execute(agentIds, companyId);
		}

		public void MarkAgentAsRebootRequired( Guid agentId )
		{
			webCcDatabase.MarkAgentAsRebootRequired( agentId );
		}

		public List<VaultSettings> LoadVaultSettingsForAgent( Guid agentId )
		{
			// Each vault registration DTO is turned into a SOAP VaultSettings through
			// ToSoapObject, and the caller gets a new list.
			return new List<VaultSettings>( databaseFactory.GetLoadVaultRegistrationListCommand().Execute( agentId ).Select( v => v.ToSoapObject() ).ToList() );
		}

		/// <summary>
		/// When companyGuids is left at its null default, null is passed through to the database
		/// call unchanged.
		/// </summary>
		public Dictionary<Guid, CompanyAgentUpgradeStatistics> LoadCompanyAgentsUpgradeStatisticsForUpgradeKitCommand( Guid agentUpgradeId, IEnumerable<Guid> companyGuids = null )
		{
			return webCcDatabase.LoadCompanyAgentsUpgradeStatisticsForUpgradeKitCommand(agentUpgradeId, companyGuids);
		}

		public void ReportUpgradeAttemptFinished(Guid agentId)
		{
			// Passing false clears the ad hoc upgrade-started flag for this agent.
			webCcDatabase.SetAdHocUpgradeStarted(agentId, false);
		}

		public bool IsUpgradeAttemptStarted(Guid agentId)
		{
			return webCcDatabase.IsUpgradeStarted(agentId);
		}

		public double? UpdateHighestSkippedRate(Guid agentId)
		{
			// The command's nullable result is returned as is, so callers must handle null.
			return databaseFactory.GetUpdateHighestSkippedRateCommand().Execute(agentId);
		}

		public void ClearExpiredJobSkippedRate(Guid agentId, int skippedRateLifeDurationInDays)
		{
			// skippedRateLifeDurationInDays is passed through unchecked; the command decides which
			// skipped rates count as expired.
			databaseFactory.GetClearExpiredJobSkippedRateCommand().Execute( agentId, skippedRateLifeDurationInDays );
		}
	}
}
