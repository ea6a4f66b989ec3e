/*
 * Reads and records agent upgrade events and keeps each agent's UpgradeStatus column in step with
 * the latest event. Event reads and inserts go through command objects from the injected database
 * factory. The status update runs a plain SQL UPDATE over a factory connection, and reboot
 * notifications are inserted through a LINQ data context. SetAgentUpgradeStatus relies on the
 * private mapping from event type to status, and events outside that mapping leave the agent row
 * unchanged.
 */
namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using Database;
    using DataTransferObjects;
    using Linq;
    using Logging;

    /// <summary>
    /// Provides access to database repository for agent upgrade events.
    /// </summary>
    public class DatabaseAgentUpgradeEventRepositoryAccess : IDatabaseAgentUpgradeEventRepositoryAccess
    {
        /// <summary>
        /// Event types are upper-cased before they are compared with these constants, so incoming
        /// event text matches whatever its case. The four status strings below are the only values
        /// this class writes to Agent.UpgradeStatus.
        /// </summary>
        private const string AgentUpgradeStartedEvent = "UPGRADE_ATTEMPT_STARTED";

        public const string PendingRebootEvent = "SUCCEEDED_PENDING_REBOOT";

        private const string FinalCompletedEvent = "FINAL_COMPLETED";

        /// <summary>
        /// Any event that starts with this prefix ends an upgrade attempt: FINAL_COMPLETED maps to
        /// Idle and every other FINAL_ event maps to Error.
        /// </summary>
        private const string FinalEventPrefix = "FINAL_";       

        public const string ErrorStatus = "Error";

        public const string UpgradingStatus = "Upgrading";

        public const string IdleStatus = "Idle";

        public const string PendingRebootStatus = "PendingReboot";

        /// <summary>
        /// Updates a single agent row by id. SetAgentUpgradeStatus adds both parameters before it
        /// runs this.
        /// </summary>
        private const string UpdateAgentUpgradeStatus = "UPDATE Agent SET UpgradeStatus= @UpgradeStatus WHERE agentID= @AgentId";

        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAgentUpgradeEventRepositoryAccess" /> class.
        /// </summary>
        public DatabaseAgentUpgradeEventRepositoryAccess()
            : this(new SqlServerDatabaseFactory(ConfigurationManager.ConnectionStrings["WebCc.Sql.Connection"].ConnectionString))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAgentUpgradeEventRepositoryAccess" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        public DatabaseAgentUpgradeEventRepositoryAccess(IDatabaseFactory databaseFactory)
        {
            // The check runs before assignment, so an instance never exists without a factory and
            // later calls need no null checks.
            if (databaseFactory == null)
            {
                LogManager.Logger.Error("Tried to construct DatabaseAgentUpgradeEventsRepositoryAccess with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Gets agent upgrade events.
        /// </summary>
        /// <param name="companyIds">The company ids.</param>
        /// <param name="afterDate">The after date.</param>
        /// <returns>
        /// The <see cref="IList{AgentUpgradeEventDto}" />.
        /// </returns>
        public IList<AgentUpgradeEventDto> GetAgentUpgradeEvents(IList<Guid> companyIds, DateTimeOffset afterDate)
        {
            // A new command is fetched and filled on each call. Both filters are passed through
            // unchanged, and the list comes straight from Execute.
            var command = this.databaseFactory.GetGetAgentUpgradeEventsCommand();
            command.CompanyIds = companyIds;
            command.AfterDate = afterDate;
            return command.Execute();
        }

        /// <summary>
        /// Save agent upgrade event.
        /// </summary>
        /// <param name="autoUpgradeEvent">The upgrade event to save.</param>
        /// <returns>
        /// The id of the saved event.
        /// </returns>
        public Guid SaveAgentUpgradeEvent(bans.AutoUpgradeEvent autoUpgradeEvent)
        {
            // Returns the id produced by the save command. CreateAgentUpgradeRebootNotification
            // takes an event id of this kind.
            return this.databaseFactory.GetSaveAgentUpgradeEventCommand().Execute(autoUpgradeEvent);           
        }

        /// <summary>
        /// Set agent upgrade status
        /// </summary>
        /// <param name="agentDto">Agent information to be updated.</param>
        /// <param name="upgradeEventType">Event of agent upgrade.</param>
        public void SetAgentUpgradeStatus(AgentInfoDto agentDto, string upgradeEventType)
        {
            // An upgrade counts as available only when one exists and it is either pending or
            // started ad hoc. For example, IsUpgradeAvailable true with both other flags false
            // gives false.
            bool upgradeAvailable = agentDto.IsUpgradeAvailable && (agentDto.IsUpgradePending || agentDto.AdHocUpgradeStarted);
            // An idle agent with no available upgrade is left alone whatever the event. An agent
            // in any other status always goes on to the mapping, so a later event can still move
            // it, e.g. from Upgrading to Idle on FINAL_COMPLETED.
            if (agentDto.UpgradeStatus == IdleStatus && !upgradeAvailable)
            {
                // No pending upgrade, and no event triggered.
                return;
            }

            // A null or empty result means the event has no effect on status, so no connection is
            // opened. A null event type throws, because the mapping upper-cases it.
            var upgradeStatus = UpgradeEventTypeToUpgradeStatus(upgradeEventType);
            if (!string.IsNullOrEmpty(upgradeStatus))
            {
                using (var connection = this.databaseFactory.GetDbConnection())
                {
                    connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = UpdateAgentUpgradeStatus;
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.Add(new SqlParameter("@AgentId", agentDto.Id));
                        cmd.Parameters.Add(new SqlParameter("@upgradeStatus", upgradeStatus));
                        // Zero affected rows means no Agent row has this id. That is only logged
                        // as a warning and does not throw.
                        if (cmd.ExecuteNonQuery().Equals(0))
                        {
                            LogManager.Logger.Warning(string.Format("Didn't update agent with ID {0} to set a agent upgrade status", agentDto.Id));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates an agent upgrade reboot notification.
        /// </summary>
        /// <param name="agentUpgradeEventId">The event to create a notification for.</param>
        public void CreateAgentUpgradeRebootNotification(Guid agentUpgradeEventId)
        {
            // Each call inserts one row and submits it at once. Nothing here checks whether the
            // event already has a notification.
            using (var context = this.databaseFactory.GetDataContext())
            {
                var table = context.GetTableForModification<AgentUpgradeRebootNotification>();
                table.InsertOnSubmit(new AgentUpgradeRebootNotification { AgentUpgradeEventId = agentUpgradeEventId });
                context.DataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// Examples: 'succeeded_pending_reboot' becomes PendingReboot, UPGRADE_ATTEMPT_STARTED
        /// becomes Upgrading, FINAL_COMPLETED becomes Idle, any other FINAL_ value becomes Error,
        /// and every other value returns null.
        /// </summary>
        private static string UpgradeEventTypeToUpgradeStatus(string upgradeEventType)
        {
            upgradeEventType = upgradeEventType.ToUpperInvariant();
            if (upgradeEventType == PendingRebootEvent)
            {
                return PendingRebootStatus;
            }

            if (upgradeEventType == AgentUpgradeStartedEvent)
            {
                return UpgradingStatus;
            }

            // The exact FINAL_COMPLETED test is nested inside the prefix test, so it must stay
            // ahead of the Error fallback.
            if (upgradeEventType.StartsWith(FinalEventPrefix))
            {
                if (upgradeEventType == FinalCompletedEvent)
                {
                    return IdleStatus;
                }
                else
                {
                    return ErrorStatus;
                }
            }

            return null;
        }

    }
}
