/*
 * Gives the rest of the program its way into one SQL Server database, built entirely on the single
 * connection string passed to the constructor. Raw connections, three kinds of LINQ data-context
 * wrappers and well over a hundred command objects are all created on demand from it. Each command
 * receives this factory instance as its constructor argument, so every object it hands out traces
 * back to the same string. TestDbConnection is a separate helper that keeps trying to open a
 * connection until one succeeds or a time limit runs out. The connection string is the only shared
 * state, and no call order is required.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using TalviVel.UI.Shared.DataAccess.Database.Commands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database
{
	/// <summary>
	/// The connection string is the only instance state, so serializing the factory carries exactly
	/// that string and nothing else.
	/// </summary>
	[Serializable()]
	public class SqlServerDatabaseFactory : IDatabaseFactory
	{
		/// <summary>
		/// Assigned once in the constructor and never reassigned afterwards. Every connection and
		/// data context the factory creates is built from this value.
		/// </summary>
		private string connectionString;

		/// <summary>
		/// The factory cannot exist without a non-null connection string. Format and content are
		/// not checked at this point.
		/// </summary>
		public SqlServerDatabaseFactory(string connectionString)
		{
			// Only null is rejected. An empty or malformed string passes this check, and any
			// problem with it only appears when a connection or data context is built or opened.
			if( connectionString == null )
			{
				throw new ArgumentNullException("connectionString");
			}

			this.connectionString = connectionString;
		}

		/// <summary>
		/// Each call returns a new SqlConnection that has not been opened. The caller owns it and
		/// must open and dispose it; TestDbConnection below does both inside a using block.
		/// </summary>
		public IDbConnection GetDbConnection()
		{
			return new SqlConnection( connectionString );
		}

		/// <summary>
		/// Each call wraps a new WebCCDataContext-typed access object around the shared connection
		/// string. The two getters that follow differ only in the generated context type they
		/// supply.
		/// </summary>
		public IDataContextAccess GetDataContext()
		{
			return new DataContextAccess<WebCCDataContext>( connectionString );
		}

		public IDataContextAccess GetSiteManagementDataContext()
		{
			return new DataContextAccess<SiteManagementDataContext>( connectionString );
		}

		public IDataContextAccess GetUserManagementDataContext()
		{
			return new DataContextAccess<UserManagementDataContext>( connectionString );
		}

		/// <summary>
		/// Blocks the calling thread until a connection opens or the time window closes. It returns
		/// normally on the first successful open and throws the most recent SqlException if the
		/// window runs out. Any other exception type is not caught, so it escapes on the first
		/// attempt.
		/// </summary>
		public void TestDbConnection(uint timeoutPeriodInSeconds, uint attemptRetryIntervalInSeconds)
		{
			SqlConnection conn = new SqlConnection(connectionString);
			// Holds the most recent open failure. Each failed attempt overwrites the previous one,
			// so only the last error is thrown at the end.
			SqlException capturedError = null;
			// Despite the name, this records the moment the method started. The deadline is this
			// value plus timeoutPeriodInSeconds, recomputed in the loop condition.
			DateTime timeWeStop = DateTime.Now;
			
			// A zero timeout means no attempt is made at all, and the method reports success
			// without touching the database.
			if (timeoutPeriodInSeconds == 0)
				return;

			// The deadline is only checked before each attempt. An attempt that starts just before
			// the deadline still runs its full open and retry sleep, so the total can exceed the
			// timeout. For example, with a 30-second timeout and a 5-second interval, a failure at
			// about 28 s sleeps until about 33 s, then the loop exits and the error is thrown. The
			// check uses local clock time, so a change to the system clock shifts the window.
			while (DateTime.Compare(DateTime.Now, timeWeStop.AddSeconds(timeoutPeriodInSeconds)) < 0)
			{
				try
				{
					// A new connection is made on every attempt rather than reusing one. The using
					// block closes it again straight after a successful open, so the test never
					// leaves a connection open.
					using (IDbConnection connection = GetDbConnection())
					{
						connection.Open();
					}
				}
				catch (SqlException ex)
				{
					capturedError = ex;
					// Waits the configured interval before the next attempt. An interval of 0
					// retries immediately, in a tight loop, until the deadline.
					Thread.Sleep((int) attemptRetryIntervalInSeconds*1000);
					// Skips the success return below so that only an attempt that did not throw
					// reaches it.
					continue;
				}
				
				//no exception means success!
				return;
			}
			
			//throw up error since DB connection failed within the retry period of time
			throw capturedError;
		}
		
		/// <summary>
		/// Every command getter from here to the end follows the same pattern: it constructs a new
		/// command object on each call and passes this factory to it. Nothing is cached, so two
		/// calls never return the same instance.
		/// </summary>
		public ILoadFeaturesCommand GetLoadFeaturesCommand()
		{
			return new LoadFeaturesCommand( this );
		}

		public ILoadJobStatusCommand GetLoadJobStatusCommand()
		{
			return new LoadJobStatusCommand( this );
		}

		public ILoadJobInfoListCommand GetLoadJobInfoListCommand()
		{
			return new LoadJobInfoListCommand( this );
		}
		
		public ILoadJobLastBackupCommand GetLoadJobLastBackupCommand()
		{
			return new LoadJobLastBackupCommand(this);
		}
		
		public IGetAgentJobUploadTimeCommand GetAgentJobUploadTimeCommand()
		{
			return new GetAgentJobUploadTimeCommand(this);
		}

		public ILoadSystemInfoCommand GetLoadSystemInfoCommand()
		{
			return new LoadSystemInfoCommand(this);
		}

		/// <summary>
		/// This and GetGetAgentAvailabilityCommand further down both build the same
		/// GetAgentAvailabilityCommand type, so the two names are interchangeable.
		/// </summary>
		public IGetAgentAvailabilityCommand GetAgentAvailabilityCommand()
		{
			return new GetAgentAvailabilityCommand( this );
		}
		
		public ILoadUserCommand GetLoadUserCommand()
		{
			return new LoadUserCommand( this );
		}

		public ILoadUserByExternalIdCommand GetLoadUserByExternalIdCommand()
		{
			return new LoadUserByExternalIdCommand( this );
		}
		
		public ISaveUserCommand GetSaveUserCommand()
		{
			return new SaveUserCommand( this );
		}
		
		public ISaveVaultProfileListCommand GetSaveVaultProfileListCommand()
		{
			return new SaveVaultProfileListCommand( this );
		}
		
		/// <summary>
		/// The method name is singular but the type it returns is the plural SaveUserAgentsCommand,
		/// so look for the plural name when tracing its behavior.
		/// </summary>
		public ISaveUserAgentsCommand GetSaveUserAgentCommand()
		{
			return new SaveUserAgentsCommand( this );
		}

		public IDeleteUserAgentsCommand GetDeleteUserAgentsCommand()
		{
			return new DeleteUserAgentsCommand( this );
		}

		public ILoadAgentJobTypeListCommand GetLoadAgentJobTypeListCommand()
		{
			return new LoadAgentJobTypeListCommand( this );
		}
		
		public ILoadCustomJobInfoByAgentIdCommand GetLoadCustomJobInfoByAgentIdCommand()
		{
			return new LoadCustomJobInfoByAgentIdCommand( this );
		}

		/// <summary>
		/// This getter and the two similar ones below (job logs updated, check for job activity)
		/// drop the usual Get prefix but otherwise behave like every other getter here.
		/// </summary>
		public IInsertIntoAgentLogsUpdatedCommand InsertIntoAgentLogsUpdatedCommand()
		{
			return new InsertIntoAgentLogsUpdatedCommand( this );
		}

		public IGetLastTimeAgentLogsUpdatedCommand GetLastTimeAgentLogsUpdatedCommand()
		{
			return new GetLastTimeAgentLogsUpdatedCommand( this );
		}

		public IInsertIntoJobLogsUpdatedCommand InsertIntoJobLogsUpdatedCommand()
		{
			return new InsertIntoJobLogsUpdatedCommand( this );
		}

		public IGetMostRecentActivityDateCommand GetMostRecentActivityDateCommand()
		{
			return new GetMostRecentActivityDateCommand( this );
		}

		public ICheckForJobActivityCommand CheckForJobActivityCommand()
		{
			return new CheckForJobActivityCommand( this );
		}
		
		public ILoadAgentInfosCommand GetLoadAgentInfosCommand()
		{
			return new LoadAgentInfosCommand( this );
		}

		public ILoadAgentReferencesCommand GetLoadAgentReferencesCommand()
		{
			return new LoadAgentReferencesCommand(this);
		}
		
		/// <summary>
		/// Builds the same type as GetAgentAvailabilityCommand above.
		/// </summary>
		public IGetAgentAvailabilityCommand GetGetAgentAvailabilityCommand()
		{
			return new GetAgentAvailabilityCommand( this );
		}
		
		public IGetJobCompletionResultCommand GetJobCompletionResultCommand()
		{
			return new GetJobCompletionResultCommand( this );
		}
		
		public IGetFailingJobFlagCommand GetFailingJobFlagCommand()
		{
			return new GetFailingJobFlagCommand( this );
		}
		
		public IGetCustomerIDCommand GetCustomerIDCommand()
		{
			return new GetCustomerIDCommand(this);
		}
		
		public IGetBaseDateCommand GetBaseDateCommand()
		{
			return new GetBaseDateCommand(this);
		}
		
		public IDeleteJobCommand GetDeleteJobCommand()
		{
			return new DeleteJobCommand( this );
		}

		/// <summary>
		/// Deleting a job and deleting a job with its children are separate command types. Pick the
		/// one that matches the scope of the delete you need.
		/// </summary>
		public IDeleteJobWithChildrenCommand GetDeleteJobWithChildrenCommand()
		{
			return new DeleteJobWithChildrenCommand( this );
		}

		public IUpdateAgentDescriptionCommand GetUpdateAgentDescriptionCommand()
		{
			return new UpdateAgentDescriptionCommand( this );
		}

		/// <summary>
		/// This overload also hands the caller's existing connection to the command, alongside the
		/// factory. The factory neither opens nor disposes that connection; it only forwards it, so
		/// the caller keeps ownership.
		/// </summary>
		public IUpdateAgentDescriptionCommand GetUpdateAgentDescriptionCommand( IDbConnection connection )
		{
			return new UpdateAgentDescriptionCommand( this, connection );
		}

		public ICheckAgentAccessCommand GetCheckAgentAccessCommand()
		{
			return new CheckAgentAccessCommand( this );
		}

		public ISaveJobCommand GetSaveJobCommand()
		{
			return new SaveJobCommand( this );
		}
		
		public ISaveJobConfigurationCommand GetSaveJobConfigurationCommand()
		{
			return new SaveJobConfigurationCommand( this );
		}

		public IUpdateAgentCountsCommand GetUpdateAgentCountsCommand()
		{
			return new UpdateAgentCountsCommand( this );
		}
		
		public ILoadJobEncryptionHintCommand GetLoadJobEncryptionHintCommand()
		{
			return new LoadJobEncryptionHintCommand( this );
		}
		
		public ILoadDatabaseVersionCommand GetLoadDatabaseVersionCommand()
		{
			return new LoadDatabaseVersionCommand( this );
		}
		
		public ILoadUserListCommand GetLoadUserListCommand()
		{
			return new LoadUserListCommand( this );
		}

		public ISaveVaultProfileCommand GetSaveVaultProfileCommand()
		{
			return new SaveVaultProfileCommand( this );
		}
		
		public ISaveUserVaultProfilesCommand GetSaveUserVaultProfilesCommand()
		{
			return new SaveUserVaultProfilesCommand( this );
		}
		
		public IDeleteVaultProfileCommand GetDeleteVaultProfileCommand()
		{
			return new DeleteVaultProfileCommand( this );
		}
		
		public ISearchJobsCommand GetSearchJobsCommand()
		{
			return new SearchJobsCommand( this );
		}

		/// <summary>
		/// The company-related getters from here on use the same construct-and-pass-factory pattern
		/// as the rest of the class.
		/// </summary>
		public ISaveUserCompaniesCommand GetSaveUserCompaniesCommand()
		{
			return new SaveUserCompaniesCommand( this );
		}

		public ILoadCompanyListCommand GetLoadCompanyListCommand()
		{
			return new LoadCompanyListCommand( this );
		}

		public IAssignChildCompaniesCommand GetAssignChildCompaniesCommand()
		{
			return new AssignChildCompaniesCommand( this );
		}
		
		public ILoadChildCompaniesCommand GetLoadChildCompaniesCommand()
		{
			return new LoadChildCompaniesCommand( this );
		}
		
		public ILoadCompaniesCommand GetLoadCompaniesCommand()
		{
			return new LoadCompaniesCommand( this );
		}

		public ILoadCompanyCommand GetLoadCompanyCommand()
		{
			return new LoadCompanyCommand( this );
		}

		public ICreateNewVirtualServerCommand GetCreateNewVirtualServerCommand()
		{
			return new CreateNewVirtualServerCommand( this );
		}

		public ISaveCompanyCommand GetSaveCompanyCommand()
		{
			return new SaveCompanyCommand( this );
		}

		public ILoadVaultShortNameListCommand GetLoadVaultShortNameListCommand()
		{
			return new LoadVaultShortNameListCommand( this );
		}

		public ISaveCompanyVaultShortNameListCommand GetSaveCompanyVaultShortNameListCommand()
		{
			return new SaveCompanyVaultShortNameListCommand( this );
		}
		
		public ILoadJobsCommand GetLoadJobsCommand()
		{
			return new LoadJobsCommand( this );
		}
		
		/// <summary>
		/// The agent retention, schedule and settings getters that follow each return a new command
		/// object of their own type, with nothing shared between calls.
		/// </summary>
		public ILoadAgentRetentionSettingsListCommand GetLoadAgentRetentionSettingsListCommand()
		{
			return new LoadAgentRetentionSettingsListCommand( this );
		}

		public ILoadJobScheduleListCommand GetLoadJobScheduleListCommand()
		{
			return new LoadJobScheduleListCommand( this );
		}

		public ISaveAgentRetentionSettingsCommand GetSaveAgentRetentionSettingsCommand()
		{
			return new SaveAgentRetentionSettingsCommand( this );
		}

		public IDeleteAgentRetentionSettingsCommand GetDeleteAgentRetentionSettingsCommand()
		{
			return new DeleteAgentRetentionSettingsCommand( this );
		}
		
		public ILoadJobStatusLogListCommand GetLoadJobStatusLogListCommand()
		{
			return new LoadJobStatusLogListCommand( this );
		}
		
		public ILoadJobConfigurationCommand GetLoadJobConfigurationCommand()
		{
			return new LoadJobConfigurationCommand( this );
		}

		public ISaveAgentConfigurationCommand GetSaveAgentConfigurationCommand()
		{
			return new SaveAgentConfigurationCommand( this );
		}

		public ILoadAgentBandwidthThrottlingSettingsCommand GetLoadAgentBandwidthThrottlingSettingsCommand()
		{
			return new LoadAgentBandwidthThrottlingSettingsCommand( this );
		}

		public ILoadAgentBehaviorSettingsCommand GetLoadAgentBehaviorSettingsCommand()
		{
			return new LoadAgentBehaviorSettingsCommand( this );
		}

		public ILoadAgentFileLockManagerSettingsCommand GetLoadAgentFileLockManagerSettingsCommand()
		{
			return new LoadAgentFileLockManagerSettingsCommand(this);
		}

		public ILoadAgentNotificationSettingsCommand GetLoadAgentNotificationSettingsCommand()
		{
			return new LoadAgentNotificationSettingsCommand( this );
		}

		public ILoadAgentPluginSettingsCommand GetLoadAgentPluginSettingsCommand()
		{
			return new LoadAgentPluginSettingsCommand( this );
		}

		public ILoadPreferenceListCommand GetLoadPreferenceListCommand()
		{
			return new LoadPreferenceListCommand( this );
		}

		public ISaveInstancePreferenceListCommand GetSaveInstancePreferenceListCommand()
		{
			return new SaveInstancePreferenceListCommand( this );
		}

		/// <summary>
		/// The interface and class names here lack the Command suffix that the method name carries,
		/// so search for SaveJobForceExpiry when tracing this command.
		/// </summary>
		public ISaveJobForceExpiry GetSaveJobForceExpiryCommand()
		{
			return new SaveJobForceExpiry( this );
		}
		
		public IValidateJobConfigurationCommand GetValidateJobConfigurationCommand()
		{
			return new ValidateJobConfigurationCommand( this );
		}

		public ISaveAgentForceExpiryCommand GetSaveAgentForceExpiryCommand()
		{
			return new SaveAgentForceExpiryCommand( this );
		}

		public IValidateJobScheduleCommand GetValidateJobScheduleCommand()
		{
			return new ValidateJobScheduleCommand( this );
		}
		
		public ISaveVaultRegistrationCommand GetSaveVaultRegistrationCommand()
		{
			return new SaveVaultRegistrationCommand( this );
		}
		
		public IDeleteVaultRegistrationCommand GetDeleteVaultRegistrationCommand()
		{
			return new DeleteVaultRegistrationCommand( this );
		}
		
		public IValidateVaultRegistrationDeletabilityCommand GetValidateVaultRegistrationDeletabilityCommand()
		{
			return new ValidateVaultRegistrationDeletabilityCommand( this );
		}
		
		public ISaveEnvironmentCommand GetSaveEnvironmentCommand()
		{
			return new SaveEnvironmentCommand( this );
		}

		public ISaveAgentSchedulerStateCommand GetSaveAgentSchedulerStateCommand()
		{
			return new SaveAgentSchedulerStateCommand( this );
		}

		public ILoadChildJobsCommand GetLoadChildJobsCommand()
		{
			return new LoadChildJobsCommand( this );
		}

		public ISaveCoordinatorConfigurationCommand GetSaveCoordinatorConfigurationCommand()
		{
			return new SaveCoordinatorConfigurationCommand( this );
		}

		public ILoadCoordinatorEnvironmentCredentialsCommand GetLoadCoordinatorEnvironmentCredentialsCommand()
		{
			return new LoadCoordinatorEnvironmentCredentialsCommand( this );
		}

		public ILoadAgentSchedulerStateCommand GetLoadAgentSchedulerStateCommand()
		{
			return new LoadAgentSchedulerStateCommand( this );
		}

		/// <summary>
		/// The agent-group getters below come from the AgentGroupCommands namespace imported at the
		/// top.
		/// </summary>
		public ILoadAgentGroupByIdCommand GetLoadAgentGroupByIdCommand()
		{
			return new LoadAgentGroupByIdCommand( this );
		}

		public ILoadAgentGroupByNameCommand GetLoadAgentGroupByNameCommand()
		{
			return new LoadAgentGroupByNameCommand( this );
		}

		public ISaveAgentGroupCommand GetSaveAgentGroupCommand()
		{
			return new SaveAgentGroupCommand( this );
		}
		
		public IDeleteAgentGroupCommand GetDeleteAgentGroupCommand()
		{
			return new DeleteAgentGroupCommand( this );
		}

		public IGetProtectedVirtualMachinesCommand GetProtectedVirtualMachinesCommand()
		{
			return new GetProtectedVirtualMachinesCommand( this );
		}

		public ILoadAgentGroupListByCompanyIdsCommand GetLoadAgentGroupListByCompanyIdsCommand()
		{
			return new LoadAgentGroupListByCompanyIdsCommand( this );
		}

		public IAssignAgentsToAgentGroupsCommand GetAssignAgentsToAgentGroupsCommand()
		{
			return new AssignAgentsToAgentGroupsCommand( this );
		}

		public IUnassignAgentsFromAgentGroupsCommand GetUnassignAgentsFromAgentGroupsCommand()
		{
			return new UnassignAgentsFromAgentGroupsCommand( this );
		}

		public ILoadVaultRegistrationListCommand GetLoadVaultRegistrationListCommand()
		{
			return new LoadVaultRegistrationListCommand( this );
		}

		public ILoadCompanyPreferenceListCommand GetLoadCompanyPreferenceListCommand()
		{
			return new LoadCompanyPreferenceListCommand( this );
		}

		public ISaveCompanyPreferenceListCommand GetSaveCompanyPreferenceListCommand()
		{
			return new SaveCompanyPreferenceListCommand( this );
		}

		public ILoadAgentStatusForCompaniesCommand GetLoadAgentStatusForCompaniesCommand()
		{
			return new LoadAgentStatusForCompaniesCommand( this );
		}

		public IUpdateAgentNameCommand GetUpdateAgentNameCommand()
		{
			return new UpdateAgentNameCommand( this );
		}

		/// <summary>
		/// Like the connection-taking overload of GetUpdateAgentDescriptionCommand, this forwards
		/// the caller's connection without opening or disposing it.
		/// </summary>
		public IUpdateAgentNameCommand GetUpdateAgentNameCommand( IDbConnection connection )
		{
			return new UpdateAgentNameCommand( this, connection );
		}

		public IUpdateAgentOsInfoCommand GetUpdateAgentOsInfoCommand()
		{
			return new UpdateAgentOsInfoCommand( this );
		}

		public ILoadEnvironmentCommand GetLoadEnvironmentCommand()
		{
			return new LoadEnvironmentCommand( this );
		}

		public ILoadEnvironmentListCommand GetLoadEnvironmentListCommand()
		{
			return new LoadEnvironmentListCommand( this );
		}

		/// <summary>
		/// The method name says ForDelete, while the returned type is MarkAgentAsDeletedCommand.
		/// This is separate from GetDeleteAgentCommand further down, which builds
		/// DeleteAgentCommand.
		/// </summary>
		public IMarkAgentAsDeletedCommand GetMarkAgentForDeleteCommand()
		{
			return new MarkAgentAsDeletedCommand( this );
		}

		/// <summary>
		/// The method name says ForUndelete, while the type is MarkAgentAsUndeletedCommand. It
		/// pairs with the mark-as-deleted getter above.
		/// </summary>
		public IMarkAgentAsUndeletedCommand GetMarkAgentForUndeleteCommand()
		{
			return new MarkAgentAsUndeletedCommand( this );
		}

		public IUpdateAgentStatusForCompaniesCommand GetUpdateAgentStatusForCompaniesCommand()
		{
			return new UpdateAgentStatusForCompaniesCommand( this );
		}

		public IMarkJobAsDeletedCommand GetMarkJobAsDeletedCommand()
		{
			return new MarkJobAsDeletedCommand( this );
		}

		public IGetMissedJobSettingsCommand GetMissedJobSettingsCommand()
		{
			return new GetMissedJobSettingsCommand( this );
		}

		public ICopyJobStatusCommand GetCopyJobStatusCommand()
		{
			return new CopyJobStatusCommand( this );
		}

		/// <summary>
		/// The login-failure, successful-login and password-date getters each build an independent
		/// command. Nothing here ties them together or enforces an order between them.
		/// </summary>
		public IIncrementLoginFailuresCommand GetIncrementLoginFailuresCommand()
		{
			return new IncrementLoginFailuresCommand(this);
		}

		public IMarkSuccessfulLoginCommand GetMarkSuccessfulLoginCommand()
		{
			return new MarkSuccessfulLoginCommand(this);
		}
		
		public IUpdateUserPasswordDateCommand GetUpdateUserPasswordDateCommand()
		{
			return new UpdateUserPasswordDateCommand(this);
		}

		public ILoadUserIDListByAgentIDCommand GetLoadUserIDListByAgentIDCommand()
		{
			return new LoadUserIDListByAgentIDCommand(this);
		}

		public IDeleteUnusedPasswordHistoryCommand GetDeleteUnusedPasswordHistoryCommand()
		{
			return new DeleteUnusedPasswordHistoryCommand(this);
		}

		public ILoadRolePermissionsCommand GetLoadRolePermissionsCommand()
		{
			return new LoadRolePermissionsCommand(this);
		}

		public IDeleteAgentCommand GetDeleteAgentCommand()
		{
			return new DeleteAgentCommand(this);
		}

		public ICopyRemovedSubJobsCommand GetCopyRemovedSubJobsCommand()
		{
			return new CopyRemovedSubJobsCommand(this);
		}
		
		/// <summary>
		/// The four total-count getters that follow build separate command types: companies, users,
		/// agents and jobs.
		/// </summary>
		public ILoadTotalNumberOfCompaniesCommand GetLoadTotalNumberOfCompaniesCommand()
		{
			return new LoadTotalNumberOfCompaniesCommand(this);
		}

		public ILoadTotalNumberOfUsersCommand GetLoadTotalNumberOfUsersCommand()
		{
			return new LoadTotalNumberOfUsersCommand(this);
		}

		public ILoadTotalNumberOfAgentsCommand GetLoadTotalNumberOfAgentsCommand()
		{
			return new LoadTotalNumberOfAgentsCommand( this );
		}

		public ILoadTotalNumberOfJobsCommand GetLoadTotalNumberOfJobsCommand()
		{
			return new LoadTotalNumberOfJobsCommand( this );
		}

		public ILoadAmpServersCommand GetLoadAmpServersCommand()
		{
			return new LoadAmpServersCommand( this );
		}

		/// <summary>
		/// This getter has no Command suffix in its name. It builds the single-item command, while
		/// the next getter builds the plural GetCustomCommandsFromDatabaseCommand.
		/// </summary>
		public IGetCustomCommandFromDatabaseCommand GetCustomCommandFromDatabase()
		{
			return new GetCustomCommandFromDatabaseCommand( this );
		}
		public IGetCustomCommandsFromDatabaseCommand GetGetCustomCommandsFromDatabaseCommand()
		{
			return new GetCustomCommandsFromDatabaseCommand( this );
		}

		public ISaveCustomCommandCommand GetSaveCustomCommandCommand()
		{
			return new SaveCustomCommandCommand( this );
		}

		/// <summary>
		/// The interface is IDeleteCustomCommand, but the class constructed is
		/// DeleteCustomCommandCommand. Both names are needed to find its implementation.
		/// </summary>
		public IDeleteCustomCommand GetDeleteCustomCommandCommand()
		{
			return new DeleteCustomCommandCommand(this);
		}

		public IExpireCustomCommandCommand GetExpireCustomCommandCommand()
		{
			return new ExpireCustomCommandCommand(this);
		}

		public IGetAgentExistsCommand GetAgentExistsCommand()
		{
			return new GetAgentExistsCommand(this);
		}

		public ISetIsRebootRequiredCommand GetSetIsRebootRequiredCommand()
		{
			return new SetIsRebootRequiredCommand(this);
		}

		public IMoveAgentsToAnotherCompanyCommand GetMoveAgentsToAnotherCompanyCommand()
		{
			return new MoveAgentsToAnotherCompanyCommand(this);
		}

		public ISaveJobEventCommand GetSaveJobEventCommand()
		{
			return new SaveJobEventCommand(this);
		}

		public ILoadJobStatusReportForCompaniesCommand GetLoadJobStatusReportForCompaniesCommand()
		{
			return new LoadJobStatusReportForCompaniesCommand(this);
		}
		
		/// <summary>
		/// The quick-link getters below come from the QuickLinkCommands namespace imported at the
		/// top.
		/// </summary>
		public ILoadQuickLinksCommand GetLoadQuickLinksCommand()
		{
			return new LoadQuickLinksCommand(this);
		}
		
		public ILoadQuickLinkCommand GetLoadQuickLinkCommand()
		{
			return new LoadQuickLinkCommand(this);
		}

		public ISaveQuickLinkCommand GetSaveQuickLinkCommand()
		{
			return new SaveQuickLinkCommand(this);
		}

		public IDeleteQuickLinkCommand GetDeleteQuickLinkCommand()
		{
			return new DeleteQuickLinkCommand(this);
		}
		
		public ILoadSupportedCulturesCommand GetLoadSupportedCulturesCommand()
		{
			return new LoadSupportedCulturesCommand(this);
		}

		public IGetUserReportTokenCommand GetGetUserReportTokenCommand()
		{
			return new GetUserReportTokenCommand(this);
		}

		public IDeleteUserReportTokenCommand GetDeleteUserReportTokenCommand()
		{
			return new DeleteUserReportTokenCommand(this);
		}
		
		public ILoadCustomCommandReportEntriesCommand GetLoadCustomCommandReportEntriesCommand()
		{
			return new LoadCustomCommandReportEntriesCommand(this);
		}

		public IGetCompanyIdCommand GetGetCompanyIdCommand()
		{
			return new GetCompanyIdCommand(this);
		}

		/// <summary>
		/// The temporary auth token getters (pop and create) return separate command objects. The
		/// factory keeps no state linking a created token to a later pop.
		/// </summary>
		public IPopTempAuthTokenCommand GetPopTempAuthTokenCommand()
		{
			return new PopTempAuthTokenCommand(this);
		}

		public ICreateTempAuthTokenCommand GetCreateTempAuthTokenCommand()
		{
			return new CreateTempAuthTokenCommand(this);
		}
		
		/// <summary>
		/// The agent-upgrade getters from here on come from the AgentUpgradeCommands namespace
		/// imported at the top.
		/// </summary>
		public ICreateAgentUpgradeCommand GetCreateAgentUpgradeCommand()
		{
			return new CreateAgentUpgradeCommand(this);
		}
		/// <summary>
		/// Has the same shape as the getter above but builds the company-level
		/// CreateCompanyAgentUpgradeCommand type.
		/// </summary>
		public ICreateCompanyAgentUpgradeCommand GetCreateCompanyAgentUpgradeCommand()
		{
			return new CreateCompanyAgentUpgradeCommand(this);
		}

		public IGetAgentUpgradesCommand GetGetAgentUpgradesCommand()
		{
			return new GetAgentUpgradesCommand(this);
		}

		/// <summary>
		/// Returns a single GetAgentUpgradeCommand. The plural GetAgentUpgradesCommand comes from
		/// GetGetAgentUpgradesCommand just above.
		/// </summary>
		public IGetAgentUpgradeCommand GetAgentUpgradeCommand()
		{
			return new GetAgentUpgradeCommand(this);
		}

		public ISaveAgentUpgradeEventCommand GetSaveAgentUpgradeEventCommand()
		{
			return new SaveAgentUpgradeEventCommand(this);
		}
		/// <summary>
		/// Builds GetChildJobIdForVMCommand. It follows the same construct-and-pass-factory pattern
		/// even though it sits among the upgrade getters.
		/// </summary>
		public IGetChildJobIdForVMCommand GetGetChildJobIdForVMCommand()
		{
			return new GetChildJobIdForVMCommand(this);
		}

		/// <summary>
		/// Pairs with GetSaveAgentUpgradeEventCommand above: that one builds the save command, this
		/// one builds the command that reads upgrade events.
		/// </summary>
		public IGetAgentUpgradeEventsCommand GetGetAgentUpgradeEventsCommand()
		{
			return new GetAgentUpgradeEventsCommand(this);
		}
		/// <summary>
		/// Returns the concrete class rather than an interface, so callers of this getter depend
		/// directly on UpdateLastAdHocUpgradeTimeCommand.
		/// </summary>
		public UpdateLastAdHocUpgradeTimeCommand GetUpdateLastAdHocUpgradeTimeCommand()
		{
			return new UpdateLastAdHocUpgradeTimeCommand(this);
		}
		/// <summary>
		/// Also returns a concrete class instead of an interface, so callers of this getter depend
		/// directly on LoadAutoUpgradeSettingsCommand.
		/// </summary>
		public LoadAutoUpgradeSettingsCommand GetLoadAutoUpgradeSettingsCommand()
		{
			return new LoadAutoUpgradeSettingsCommand(this);
		}

		/// <summary>
		/// Builds UpdateHighestSkippedRateCommand, which works alongside the clear-expired getter
		/// below.
		/// </summary>
		public IUpdateHighestSkippedRateCommand GetUpdateHighestSkippedRateCommand()
		{
			return new UpdateHighestSkippedRateCommand(this);
		}
		/// <summary>
		/// Builds ClearExpiredJobSkippedRateCommand, which pairs with the highest-skipped-rate
		/// update command above.
		/// </summary>
		public IClearExpiredJobSkippedRateCommand GetClearExpiredJobSkippedRateCommand()
		{
			return new ClearExpiredJobSkippedRateCommand(this);
		}
	}
}
