/*
 * Renames one agent through the UpdateAgentName stored procedure. The connection can be injected,
 * and then the caller owns it. Otherwise a connection is created from the factory for each call
 * and disposed afterwards.
 */
using System;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class UpdateAgentNameCommand:IUpdateAgentNameCommand
  {
    private readonly IDatabaseFactory _databaseFactory;
    /// <summary>
    /// Optional, and null when the one-argument constructor is used. When set, Execute opens it
    /// only if it is closed, leaves it open afterwards and never disposes it.
    /// </summary>
    private readonly IDbConnection connection;

    public UpdateAgentNameCommand(IDatabaseFactory factory)
      : this(factory, null)
    {
    }

    public UpdateAgentNameCommand(IDatabaseFactory factory, IDbConnection connection)
    {
      this.connection = connection;
      if (factory == null)
      {
        throw new ArgumentNullException("factory");
      }
      _databaseFactory = factory;
    }

    public void Execute(Guid agentId, string agentName)
    {
      var dbContext = connection ?? _databaseFactory.GetDbConnection();

      try
      {
        if (dbContext.State == ConnectionState.Closed)
          dbContext.Open();

        IDbCommand cmd = dbContext.CreateCommand();
        cmd.CommandText = "UpdateAgentName";
        cmd.CommandType = CommandType.StoredProcedure;

        IDbDataParameter param;

        param = cmd.CreateParameter();
        param.DbType = DbType.Guid;
        param.Value = agentId;
        param.ParameterName = "@AgentID";
        cmd.Parameters.Add(param);

        param = cmd.CreateParameter();
        param.DbType = DbType.String;
        // The name parameter is declared with size 70, and DbType.String sends it as Unicode text.
        param.Size = 70;
        param.Value = agentName;
        param.ParameterName = "@AgentName";
        cmd.Parameters.Add(param);

        cmd.ExecuteNonQuery();

      }
      finally
      {
        // Only a connection created during this call is disposed. An injected connection stays
        // open for its owner to reuse.
        if (connection == null && dbContext != null)
        {
          dbContext.Dispose();
        }
      }
    }
  }
}
