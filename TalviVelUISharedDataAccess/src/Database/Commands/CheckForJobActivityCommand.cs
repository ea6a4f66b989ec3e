/*
 * Decides whether a job on an agent counts as active by reading the JobLogsUpdated and JobStatus
 * tables through a data context from the factory. Execute first looks for any JobLogsUpdated row
 * matching the job, agent and type. With none, it reports active. Otherwise it joins the two
 * tables on agent and job and compares each status time with the stored log time.
 */
using System;
using System.Data;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;


namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class CheckForJobActivityCommand : ICheckForJobActivityCommand
    {
        private IDatabaseFactory databaseFactory;

        public CheckForJobActivityCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public bool Execute(string JobID, Guid agentID, string type)
        {
            //Assume that the job is active, if nothing found in database.
            bool status = false;

            bool jobStoredFound = false;


            using (IDataContextAccess db = databaseFactory.GetDataContext())
            {
                var jobLogStored = db.GetTable<JobLogsUpdated>();

                // Enumerating the dates only establishes whether a matching row exists.
                foreach (DateTime date in jobLogStored.Where(jobStored => jobStored.AgentID == agentID && jobStored.JobID == JobID && jobStored.Type == type).Select(jobStored => jobStored.LogLastUpdated))
                {
                    jobStoredFound = true;
                }

                //If the Job is found in the database, then check if the entries in the database are greater than a certain time interval.
                if (jobStoredFound)
                {
                    // The join keys are agent and job only, so the type filter in the where clause
                    // is what limits the log side to the requested type.
                    var query = from jobStatus in db.GetTable<JobStatus>()
                                join jobStored in jobLogStored on new { jobStatus.AgentId, jobStatus.JobId } equals new { AgentId = jobStored.AgentID, JobId = jobStored.JobID }
                                where jobStored.JobID == JobID && jobStored.AgentID == agentID && jobStored.Type == type
                                select new { jobStatus, jobStored };

                    foreach (var data in query.Select(data => new { data.jobStatus.DateTime, data.jobStored.LogLastUpdated }))
                    {
                        // Status 10:05 against log 10:03 gives 2 minutes and reports active, while
                        // 10:03:30 against 10:03 gives 0.5 and does not; one qualifying pair is
                        // enough.
                        if (data.DateTime.Subtract(data.LogLastUpdated).TotalMinutes >= 1)
                        {
                            status = true;
                        }
                    }
                }
                else
                {
                    status = true;
                }
            }

            return status;
        }
    }
}
