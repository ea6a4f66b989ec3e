namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    #region USING DIRECTIVES

    using System;
    using System.Linq;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.DataAccess.Linq;
    using TalviVel.UI.Shared.Logging;
    using TalviVel.UI.Shared.Utility;
    using TalviVel.UI.Shared.Utility.Constants;
    using Linq;

    #endregion

    public class LoadJobConfigurationCommand : ILoadJobConfigurationCommand
    {
        private IDatabaseFactory databaseFactory;

        /** THIS IS INTERNAL ONLY TO MAKE UNIT TESTING EASIERF */
        internal int maxValidityHoursForCache;

        public LoadJobConfigurationCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// The surrogate id takes precedence over the job id and agent pair. If neither is usable,
        /// no filter is applied and the first job in the table is checked.
        /// </summary>
        private bool validJobCacheInDatabase(TalviVel.UI.Shared.DataAccess.Linq.IDataContextAccess dataContext, int? jobSurrogateId, string jobId, Guid? agentId)
        {
            var hasCacheFile = false;

            var jobQuery = dataContext.GetTable<Job>()
                .Select(job => new
                {
                    job.JobId,
                    job.AgentId,
                    job.JobSurrogateID,
                    job.Signature,
                    job.ForceExpiry,
                    job.LastCacheUpdate,
                    job.Type
                });

            if (jobSurrogateId != null)
            {
                jobQuery = jobQuery.Where(j => j.JobSurrogateID == jobSurrogateId);
            }
            else if (!String.IsNullOrEmpty(jobId) && agentId != null)
            {
                jobQuery = jobQuery.Where(j => j.JobId == jobId && j.AgentId == agentId);
            }

            if (jobQuery.Any())
            {
                // Only the first matching row is used; any other rows that match are ignored.
                var job = jobQuery.ToList()[0];

                var jobTypeNameValue = EnumParser.Parse(job.Type, JobTypeName.Undefined);

                // Server and AD jobs always count as having a valid cache, whatever their
                // signature or age.
                hasCacheFile = jobTypeNameValue == JobTypeName.Server || jobTypeNameValue == JobTypeName.AD ||
                               cacheIsNotExpired(job.Signature, job.ForceExpiry, job.LastCacheUpdate);
            }

            return hasCacheFile;
        }

        /// <summary>
        /// All four conditions must hold: a signature is present, no forced expiry is set, there is
        /// a last update, and it is within the hour limit. For example, with a limit of 24, an
        /// update 25 hours old fails.
        /// </summary>
        private bool cacheIsNotExpired(string signature, bool forceExpiry, DateTime? lastCacheUpdate)
        {
            return !String.IsNullOrEmpty(signature) &&
                   !forceExpiry &&
                   lastCacheUpdate != null &&
                   (DateTimeFormatter.GetTotalHourDifference(DateTime.UtcNow,
                        Convert.ToDateTime(lastCacheUpdate)) <= maxValidityHoursForCache);
        }
    }
}
