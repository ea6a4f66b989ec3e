using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    /// <summary>
    /// The company (customer) an agent belongs to; Guid.Empty for an unknown agent. The agent is
    /// read from the WebCC database by name, as this runs on the user management connection.
    /// </summary>
    public class GetCustomerIDCommand : IGetCustomerIDCommand
    {
        internal const string GetCustomerIdSql = "SELECT companyID FROM [WebCC].[dbo].[Agent] WHERE agentID = @AgentID";

        private readonly IDatabaseFactory databaseFactory;

        public GetCustomerIDCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public Guid Execute(Guid agentId)
        {
            using (var connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = GetCustomerIdSql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(new SqlParameter("@AgentID", agentId));
                    var companyId = command.ExecuteScalar();
                    return companyId == null || companyId == DBNull.Value ? Guid.Empty : (Guid)companyId;
                }
            }
        }
    }
}
