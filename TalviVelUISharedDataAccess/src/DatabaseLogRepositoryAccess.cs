/*
 * Log repository that passes each call straight to a command from IDatabaseFactory. It stores and
 * reads the time an agent's logs were last updated, stores job log records, and answers questions
 * about a job's activity. Those job queries are keyed by a job id string, the agent Guid and a
 * type string.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.DataAccess
{
    public class DatabaseLogRepositoryAccess : ILogRepositoryAccess
    {
		/// <summary>
		/// Assigned only in the constructor, which rejects null.
		/// </summary>
		private IDatabaseFactory databaseFactory;

		public DatabaseLogRepositoryAccess( IDatabaseFactory databaseFactory )
		{
			if (databaseFactory == null)
			{
				throw new ArgumentNullException( "databaseFactory" );
			}

			this.databaseFactory = databaseFactory;
		}

        public void StoreLogsLastUpdatedTimeForAgent( Guid agentID, DateTime lastUpdated )
        {
			// Writes the time that GetLastLogsUpdatedTimeForAgent later reads back for the same
			// agent.
			databaseFactory.InsertIntoAgentLogsUpdatedCommand().Execute( agentID, lastUpdated );
        }

        public DateTime GetLastLogsUpdatedTimeForAgent( Guid agentID )
        {
			return databaseFactory.GetLastTimeAgentLogsUpdatedCommand().Execute( agentID );
        }


        public void StoreLastUpdatedJobLog(JobLogStorageDto jobLogStorageDto)
        {
			databaseFactory.InsertIntoJobLogsUpdatedCommand().Execute( jobLogStorageDto );
        }


        public DateTime GetMostRecentActivityDate( string JobID, Guid agentID, string type )
        {
			// The job id is a string while the agent id is a Guid; the same triple of job id,
			// agent id and type keys the other job queries below.
			return databaseFactory.GetMostRecentActivityDateCommand().Execute( JobID, agentID, type );
        }


        public bool CheckForJobActivity( string JobID, Guid agentID, string type )
        {
            return databaseFactory.CheckForJobActivityCommand().Execute( JobID, agentID, type );
        }

        public String GetJobCompletionResult(string jobID, Guid agentID, string type)
        {
            return databaseFactory.GetJobCompletionResultCommand().Execute( jobID, agentID, type );
        }

		public Boolean GetFailingJobFlag( string jobID, Guid agentID, string type )
		{
			return databaseFactory.GetFailingJobFlagCommand().Execute( jobID, agentID, type );
		}

		public DateTime GetBaseDate( string jobID, Guid agentID, string type )
		{
			return databaseFactory.GetBaseDateCommand().Execute( jobID, agentID, type );
		}
    }
}
