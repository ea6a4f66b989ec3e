using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class LoadJobStatusCommand : ILoadJobStatusCommand
    {
        private IDatabaseFactory databaseFactory;
        
        public LoadJobStatusCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            
            this.databaseFactory = databaseFactory;
        }

        public JobStatus Execute(string jobId, Guid agentId, string statusType)
        {
            using (IDbConnection connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "LoadJobStatusByJobId";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@JobId", jobId));
                    command.Parameters.Add(new SqlParameter("@AgentId", agentId));
                    command.Parameters.Add(new SqlParameter("@Type", statusType));

                    using (var dataReader = command.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            return CreateJobStatusFromDataReader(dataReader);
                        }
                    }

                    return null;
                }
            }
        }

        internal static JobStatus CreateJobStatusFromDataReader(IDataReader dataReader)
        {
            var jobStatus = new JobStatus();

            DateTime dateTime = (DateTime)dataReader["DateTime"];
            jobStatus.OperationDateTime = dateTime.ToLocalTime();
            jobStatus.errors = (int)dataReader["Errors"];
            jobStatus.jobId = (string)dataReader["JobId"];
            jobStatus.logFile = (string)dataReader["LogFile"];
            jobStatus.originalSize = (long)dataReader["OriginalSize"];
            jobStatus.result = (string)dataReader["Result"];
            jobStatus.type = (string)dataReader["Type"];
            jobStatus.warnings = (int)dataReader["Warnings"];
            jobStatus.Deferred = (bool)dataReader["IsDeferred"];

            // JobResult class does not support wild card values in the "result" field
            // Since we can have a scenario where a blank AC Request is made while the scrub is still running,  
            // we need to return a variant of the "running" jobs results (possible 15/16), so replace
            // the "(in)complete scrub" result from the DB with "running" for the JobResult
            if (jobStatus.Result == JobStatusResults.IncompleteScrubRequired ||
                jobStatus.Result == JobStatusResults.IncompleteScrubRecommended)
            {
                jobStatus.result = JobStatusResults.Running.ToString();
            }

            return jobStatus;
        }
    }
}
