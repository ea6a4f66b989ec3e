/*
 * Marks one agent available by calling the SetAgentAvailable stored procedure. Execute first reads
 * a proxy ID from the AmpServer table through a data context and closes that context. It then
 * opens a separate connection to run the procedure, and the two steps share no transaction.
 */
using System;
using System.Data;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  /// <summary>
  /// Calls the SetAgentAvailabe stored procedure to set the agent's status
  /// to available (online).
  /// </summary>
  public class SetAgentOnlineCommand
  {
    private readonly IDatabaseFactory databaseFactory;

    public SetAgentOnlineCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public void Execute(Guid agentId)
    {
      Guid proxyId;

      // Init proxyId with dummy value
      using (var dataContextAccess = databaseFactory.GetDataContext())
      {
        // First throws InvalidOperationException when no AmpServer row has Type "Proxy", and in
        // that case the procedure is never called. If several rows match, whichever the database
        // returns first is used.
        proxyId = dataContextAccess.GetTable<Linq.AmpServer>().Where(amp => amp.Type == "Proxy").First().AmpID;
      }

      using (IDbConnection connection = databaseFactory.GetDbConnection())
      {
        connection.Open();
        IDbCommand cmd = connection.CreateCommand();
        cmd.CommandText = "SetAgentAvailable";
        cmd.CommandType = CommandType.StoredProcedure;

        IDbDataParameter param;

        param = cmd.CreateParameter();
        param.DbType = DbType.Guid;
        param.Value = agentId;
        param.ParameterName = "@AgentID";
        cmd.Parameters.Add(param);

        param = cmd.CreateParameter();
        param.DbType = DbType.Guid;
        param.Value = proxyId;
        param.ParameterName = "@ProxyID";
        cmd.Parameters.Add(param);

        // @Url and @PublicKeyHash both get fixed literals; neither value comes from the agent
        // being updated.
        param = cmd.CreateParameter();
        param.DbType = DbType.String;
        param.Value = "http://";
        param.ParameterName = "@Url";
        cmd.Parameters.Add(param);

        param = cmd.CreateParameter();
        param.DbType = DbType.AnsiString;
        param.Value = "12345";
        param.ParameterName = "@PublicKeyHash";
        cmd.Parameters.Add(param);
        cmd.ExecuteNonQuery();
      }
    }
  }
}
