/*
 * Loads the status log entries of one job on one agent for a single status type, as DTOs. Execute
 * filters JobStatusLog rows on job id, agent id and the type's enum name. It copies each row's
 * fields into a JobStatusLogDto and builds the list before the data context is disposed.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

#endregion

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System.Diagnostics.CodeAnalysis;
    using TalviVel.Shared.Constants;

    /// <summary>
    /// The attribute only silences a code-analysis coupling warning and has no effect at run time.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Matches existing architecture.")]
    internal class LoadJobStatusLogListCommand : ILoadJobStatusLogListCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadJobStatusLogListCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            
            this.databaseFactory = databaseFactory;
        }

        public List<JobStatusLogDto> Execute(string jobId, Guid agentId, JobStatusType type)
        {
            using (IDataContextAccess dataContext = databaseFactory.GetDataContext())
            {
                // The type is matched by its enum name through ToString, so stored Type values
                // must equal JobStatusType member names. No ordering is applied, so entries come
                // back in whatever order the database returns them. A job with no matching entries
                // gives an empty list.
                var jobStatusList = dataContext.GetTable<JobStatusLog>()
                    .Where(s => s.JobId == jobId && s.AgentId == agentId && s.Type == type.ToString())
                    .Select(log => new JobStatusLogDto()
                    {
                        JobStatusLogId = log.JobStatusLogId,
                        Activity = log.Activity,
                        CreatedOn = log.CreatedOn,
                        JobId = log.JobId,
                        AgentId = log.AgentId,
                        Type = log.Type,
                        Result = log.Result,
                        DateTime = log.DateTime,
                        OriginalSize = log.OriginalSize,
                        Errors = log.Errors,
                        Warnings = log.Warnings,
                        LogFile = log.LogFile,
                        IsDeferred = log.IsDeferred
                    }).ToList();

                return jobStatusList;
            }
        }
    }
}
