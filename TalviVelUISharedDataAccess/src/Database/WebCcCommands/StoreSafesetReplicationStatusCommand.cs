/*
 * Replaces the stored safeset rows for one appliance with those in a reported status, and copies
 * each task's replication status onto that task's backup job-status rows. Execute first trims
 * every task's safesets to the newest one. Inside a TransactionScope it then queues deletion of
 * all existing rows for the appliance and builds one new row per task that still has a safeset. It
 * also updates the matching JobStatus entities, which it finds through VaultRegistration and Agent
 * lookups. Everything is sent in a single SubmitChanges. The trimming must come first because both
 * the row builder and the job-status update call Single on a task's safesets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;
using TalviVel.UI.Shared.DataAccess.Linq;
using Safeset = TalviVel.UI.Shared.DataAccess.Linq.Safeset;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    public class StoreSafesetReplicationStatusCommand
    {
        private readonly IWebCcDatabase database;

        #region Constructor

        internal StoreSafesetReplicationStatusCommand(IWebCcDatabase database)
        {
            if (database == null)
            {
                throw new System.ArgumentException("database");
            }

            this.database = database;
        }

        #endregion

        #region Methods

        public virtual void Execute(SafesetReplicationStatus status)
        {
            // This step changes the caller's status object in place before anything is written.
            this.FilterOutOldSafesets(status);

            using (var dataContextAccess = this.database.GetDataContext())
            {
                using (var transactionScope = new TransactionScope())
                {
                    var safesetTable = dataContextAccess.GetTableForModification<Safeset>();

                    // A null Computers list skips the whole replacement, so the existing rows
                    // stay. An empty but non-null list deletes every row for the appliance and
                    // inserts none.
                    if (status.Computers != null)
                    {
                        try
                        {
                            // The query is deferred. DeleteAllOnSubmit only marks the rows, and
                            // nothing is sent to the database until SubmitChanges.
                            var deleteQuery = from safeset in dataContextAccess.GetTable<Safeset>()
                                              where safeset.ApplianceId == status.ApplianceId
                                              select safeset;

                            safesetTable.DeleteAllOnSubmit(deleteQuery);

                            var newSafesetList = new List<Safeset>();
                            if (status.Computers != null)
                            {
                                foreach (var computer in status.Computers)
                                {
                                    // A task whose safesets are null or empty gets no new row and
                                    // no job-status update.
                                    if (computer.Tasks != null && computer.Tasks.Any())
                                    {
                                        foreach (var task in computer.Tasks)
                                        {
                                            if (task.Safesets != null && task.Safesets.Any())
                                            {
                                                // After the filtering step, exactly one safeset
                                                // remains here, so Single returns it.
                                                var safeset = task.Safesets.Single();
                                                var newSafesetRow = this.CreateSafesetRow(status.ApplianceId, computer, task, safeset);

                                                newSafesetList.Add(newSafesetRow);

                                                // The JobStatus entities changed here are tracked by
                                                // the same context, so they are saved by the same
                                                // SubmitChanges as the deletes and inserts.
                                                this.UpdateJobStatusReplicationStatusRows(dataContextAccess, computer.Id, task);
                                            }
                                        }
                                    }
                                }
                            }

                            safesetTable.InsertAllOnSubmit(newSafesetList);

                            // The deletes, inserts and job-status updates all go out together.
                            // Complete then lets the scope commit them when it is disposed.
                            dataContextAccess.DataContext.SubmitChanges();
                            transactionScope.Complete();
                        }
                        catch
                        {
                            transactionScope.Rollback();
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Since the backup process can leave old safesets active and in the HTD, this method eliminates
        /// the old safesets, only keeping the newest safeset per task in the range backed up
        /// </summary>
        private void FilterOutOldSafesets(SafesetReplicationStatus status)
        {
            // A null Computers list or a null Tasks list is skipped.
            if (status.Computers != null)
            {
                foreach (var computer in status.Computers)
                {
                    if (computer.Tasks != null)
                    {
                        foreach (var task in computer.Tasks)
                        {
                            // Tasks with zero or one safeset are left unchanged.
                            if (task.Safesets != null && task.Safesets.Count > 1)
                            {
                                // if there's more than one safeset associated to the task, just keep the latest
                                var newestSafesetNumber = task.Safesets.Max(s => s.SafesetNumber);
                                // For example, safeset numbers 3, 7 and 5 give a maximum of 7, and
                                // the list is reduced to the safeset numbered 7. Two safesets that
                                // share the top number make Single throw.
                                var newestSafeset = task.Safesets.Single(s => s.SafesetNumber == newestSafesetNumber);

                                task.Safesets.Clear();
                                task.Safesets.Add(newestSafeset);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new Safeset entity that copies the appliance ID, the computer and task identity
        /// and names, and every safeset field. Values are copied as they are, with no conversion.
        /// </summary>
        private Safeset CreateSafesetRow(
            System.Guid applianceId,
            Computer computer,
            Task task,
            DataTransferObjects.Appliance.Safeset safeset)
        {
            return new Safeset
                       {
                           ApplianceId = applianceId,
                           VaultComputerId = computer.Id,
                           TaskId = task.Id,
                           ComputerName = computer.Name,
                           TaskName = task.Name,
                           ArchiveDaysRetention = safeset.ArchiveDaysRetention,
                           BackupTimeUtc = safeset.BackupTime,
                           DeltaCompressedBytes = safeset.DeltaCompressedBytes,
                           FileName = safeset.FileName,
                           IsActive = safeset.IsActive,
                           IsEmbeddedOptimizedIndex = safeset.IsEmbeddedOptimizedIndex,
                           IsEncrypted = safeset.IsEncrypted,
                           IsOnline = safeset.IsOnline,
                           IsReplicated = safeset.IsReplicated,
                           OnlineDaysRetention = safeset.OnlineDaysRetention,
                           OnlineSafesetsRetention = safeset.OnlineSafesetsRetention,
                           OriginalBytes = safeset.OriginalBytes,
                           ParentSafesetNumber = safeset.ParentSafesetNumber,
                           Peripheral = safeset.Peripheral,
                           RetentionGroup = safeset.RetentionGroup,
                           SafesetNumber = safeset.SafesetNumber,
                           SerialNumber = safeset.SerialNumber,
                           StorageBytes = safeset.StorageBytes,
                           TotalCompressedBytes = safeset.TotalCompressedBytes,
                       };
        }

        /// <summary>
        /// Finds every agent registered against the vault computer, then sets ReplicationStatus on
        /// each of that agent's BACKUP job-status rows for this task. The changes stay pending
        /// until the caller submits them.
        /// </summary>
        private void UpdateJobStatusReplicationStatusRows(
            IDataContextAccess dataContextAccess,
            System.Guid vaultComputerId,
            Task task)
        {
            // For example, a task named "Nightly" whose Id is X gives the job ID "Nightly:X".
            // JobStatus rows are matched on this combined form.
            var jobId = string.Format("{0}:{1}", task.Name, task.Id);

            // Each VaultRegistration for the vault computer contributes one agent surrogate ID. A
            // computer with no registrations leads to no updates.
            var agentSurrogateIds =
                dataContextAccess.GetTable<VaultRegistration>()
                    .Where(vr => vr.VaultComputerId == vaultComputerId)
                    .Select(vr => vr.AgentSurrogateID)
                    .ToList();

            var agentIds = new List<System.Guid>();
            foreach (var agentSurrogateId in agentSurrogateIds)
            {
                // Each surrogate ID runs its own query. Single throws unless exactly one Agent
                // carries that surrogate ID.
                agentIds.Add(dataContextAccess.GetTable<Linq.Agent>().Where(agent => agent.AgentSurrogateID == agentSurrogateId).Select(agent => agent.agentID).Single());
            }

            var safeset = task.Safesets.Single();
            foreach (var agentId in agentIds)
            {
                // ToList materialises the matching rows before they are modified, and only rows of
                // Type "BACKUP" are touched.
                foreach (var jobStatus in dataContextAccess.GetTable<JobStatus>().Where(js => js.AgentId == agentId && js.JobId == jobId && js.Type == "BACKUP").ToList())
                {
                    // The status is stored in its string form.
                    jobStatus.ReplicationStatus = safeset.ReplicationStatus.ToString();
                }
            }
        }

        #endregion
    }
}
