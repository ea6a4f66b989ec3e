/*
 * Looks up one agent group by name through a stored procedure, scoping the search by an optional
 * parent group, user and company; it returns the first matching row as a DTO or null.
 */
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public class LoadAgentGroupByNameCommand : ILoadAgentGroupByNameCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadAgentGroupByNameCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public AgentGroupDto Execute(string name, System.Guid parentGroupId, System.Guid? userId, System.Guid? companyId)
        {
            using (var dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();
                // True only when a company id is given and is not Guid.Empty; this flag is sent
                // separately from the company id itself.
                var companyWide = companyId != null && companyId != System.Guid.Empty;
                AgentGroupDto group = null;
                var loadGroupSqlCommand = dbConnection.CreateCommand();
                loadGroupSqlCommand.CommandType = CommandType.StoredProcedure;
                loadGroupSqlCommand.CommandText = "LoadAgentGroupByName";
                loadGroupSqlCommand.Parameters.Add(new SqlParameter("@AgentGroupName", SqlDbType.NVarChar, 50) { Value = name });
                // An empty parent id leaves the parameter out, so the procedure receives no
                // @ParentGroupID; otherwise the id goes as text, whose 36 hyphenated characters
                // fit in varchar(38).
                if (parentGroupId != System.Guid.Empty)
                {
                    loadGroupSqlCommand.Parameters.Add(new SqlParameter("@ParentGroupID", SqlDbType.VarChar, 38) { Value = parentGroupId.ToString() });
                }

                // A null user id and Guid.Empty both become Guid.Empty, so no database null is
                // sent here; the company id below follows the same rule.
                loadGroupSqlCommand.Parameters.Add(new SqlParameter("@UserID", SqlDbType.UniqueIdentifier) { Value = userId == null || userId == System.Guid.Empty ? (System.Guid?)System.Guid.Empty : userId });
                loadGroupSqlCommand.Parameters.Add(new SqlParameter("@CompanyID", SqlDbType.UniqueIdentifier) { Value = companyId == null || companyId == System.Guid.Empty ? (System.Guid?)System.Guid.Empty : companyId });
                loadGroupSqlCommand.Parameters.Add(new SqlParameter("@CompanyWide", SqlDbType.Bit) { Value = companyWide });
                var groupReader = loadGroupSqlCommand.ExecuteReader();
                // Only the first returned row is used.
                if (groupReader.Read())
                {
                    group = new AgentGroupDto(groupReader);
                }

                return group;
            }
        }
    }
}
