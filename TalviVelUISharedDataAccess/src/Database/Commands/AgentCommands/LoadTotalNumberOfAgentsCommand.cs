/*
 * Counts agents, either all agents not marked deleted or only those reported online. Execute picks
 * one of two SQL texts, and the private helper runs the chosen text as a scalar query on a new
 * connection.
 */
using System;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class LoadTotalNumberOfAgentsCommand : ILoadTotalNumberOfAgentsCommand
  {
    /// <summary>
    /// An agent counts as online when its AgentPresence row has Status 1 and DATEDIFF gives fewer
    /// than 30 minutes between LastPresent and the database's current UTC time. DATEDIFF counts
    /// minute boundaries crossed, so the cutoff is close to 30 minutes but not exact.
    /// </summary>
    internal const string GetTotalNumberOfOnlineAgentsSQL = @"SELECT ISNULL(COUNT(*),0) FROM Agent INNER JOIN
                                              AgentPresence ON Agent.agentID = AgentPresence.AgentID 
                                            WHERE 
                                              AgentPresence.[Status] = 1 AND DATEDIFF(minute, LastPresent, GETUTCDATE()) < 30";

    internal const string GetTotalNumberOfAgentsSQL = @"SELECT ISNULL(COUNT(*), 0) FROM Agent WHERE IsDeleted = 0";

    private IDatabaseFactory databaseFactory;

    public LoadTotalNumberOfAgentsCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public int Execute(bool excludeOfflineAgents)
    {
      if (excludeOfflineAgents)
      {
        return LoadTotalNumberOfAgents(GetTotalNumberOfOnlineAgentsSQL);
      }
      return LoadTotalNumberOfAgents(GetTotalNumberOfAgentsSQL);
    }

    /// <summary>
    /// spName holds plain SQL text, not a procedure name, which is why CommandType.Text is used.
    /// COUNT returns an int, so the cast of ExecuteScalar holds. The connection is disposed once
    /// the value is read.
    /// </summary>
    private int LoadTotalNumberOfAgents(string spName)
    {
      using (var connection = databaseFactory.GetDbConnection())
      {
        connection.Open();
        IDbCommand dataCommand = connection.CreateCommand();
        dataCommand.Connection = connection;
        dataCommand.CommandText = spName;
        dataCommand.CommandType = CommandType.Text;
        return (int) dataCommand.ExecuteScalar();
      }
    }
  }
}
