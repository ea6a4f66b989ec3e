/*
 * Marks one agent offline by calling the SetAgentOffline stored procedure on a new connection,
 * which is disposed afterwards.
 */
using System;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class SetAgentOfflineCommand
  {
    private readonly IDatabaseFactory databaseFactory;

    public SetAgentOfflineCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public void Execute(Guid agentId)
    {
      using (IDbConnection connection = databaseFactory.GetDbConnection())
      {
        connection.Open();
        IDbCommand cmd = connection.CreateCommand();
        cmd.CommandText = "SetAgentOffline";
        cmd.CommandType = CommandType.StoredProcedure;

        IDbDataParameter param = cmd.CreateParameter();
        // The Guid is sent as an AnsiString in its default ToString form, which is 36 characters
        // of hex digits and hyphens, not as a Guid parameter.
        param.DbType = DbType.AnsiString;
        param.Value = agentId.ToString();
        param.ParameterName = "@AgentID";
        cmd.Parameters.Add(param);
        cmd.ExecuteNonQuery();
      }
    }
  }
}
