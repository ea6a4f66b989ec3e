/*
 * Counts top-level jobs that are not deleted and whose agent is not deleted. It runs one scalar
 * SQL query on a new connection and disposes that connection once the count is read.
 */
using System;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class LoadTotalNumberOfJobsCommand : ILoadTotalNumberOfJobsCommand
  {
    /// <summary>
    /// ParentJobSurrogateId Is Null keeps only top-level jobs, and the inner join drops jobs of
    /// deleted agents. NoLock reads Agent without shared locks, so the count may reflect
    /// uncommitted changes.
    /// </summary>
    internal const string GetTotalNumberOfJobsSQL = @"SELECT ISNULL(COUNT(*), 0) FROM Job j Join Agent a With(NoLock) On j.AgentId = a.AgentId And a.IsDeleted = 0
	                                                     WHERE j.IsDeleted = 0 And j.ParentJobSurrogateId Is Null";

    private IDatabaseFactory databaseFactory;
    
    public LoadTotalNumberOfJobsCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public int Execute()
    {
      using (var connection = databaseFactory.GetDbConnection())
      {
        connection.Open();
        IDbCommand dataCommand = connection.CreateCommand();
        dataCommand.Connection = connection;
        dataCommand.CommandText = GetTotalNumberOfJobsSQL;
        dataCommand.CommandType = CommandType.Text;
        return (int)dataCommand.ExecuteScalar();
      }
    }
  }
}
