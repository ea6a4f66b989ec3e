/*
 * Inserts or updates an agent group through one stored procedure and returns its id; a DTO with an
 * empty id is treated as new, and the id read back from the procedure is written into the DTO.
 */
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public class SaveAgentGroupCommand : ISaveAgentGroupCommand
    {
        private IDatabaseFactory databaseFactory;

        public SaveAgentGroupCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// agentGroup must not be null; every field is read from it and, for a new group, its id is
        /// set in place.
        /// </summary>
        public System.Guid Execute(DataTransferObjects.AgentGroupDto agentGroup)
        {
            using (var dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();
                var sqlCommand = dbConnection.CreateCommand();
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.CommandText = "SaveAgentGroup";
                var agentGroupIdParameter = new SqlParameter("@AgentGroupID", SqlDbType.UniqueIdentifier);
                // InputOutput lets the same parameter carry an existing id in and have its value
                // read back after the call.
                agentGroupIdParameter.Direction = ParameterDirection.InputOutput;
                // For a new group the value is left unset rather than set to Guid.Empty.
                if (agentGroup.AgentGroupId != System.Guid.Empty)
                {
                    agentGroupIdParameter.Value = agentGroup.AgentGroupId;
                }

                sqlCommand.Parameters.Add(agentGroupIdParameter);
                sqlCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 50) { Value = agentGroup.Name });
                sqlCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 255) { Value = agentGroup.Description });
                sqlCommand.Parameters.Add(new SqlParameter("@AgentGroupTypeID", SqlDbType.Int) { Value = agentGroup.AgentGroupTypeId });
                var parameterParentGroupId = new SqlParameter("@ParentGroupID", SqlDbType.UniqueIdentifier);
                // Empty parent and owner ids are likewise left unset instead of sent as
                // Guid.Empty.
                if (agentGroup.ParentGroupId != System.Guid.Empty)
                {
                    parameterParentGroupId.Value = agentGroup.ParentGroupId;
                }

                sqlCommand.Parameters.Add(parameterParentGroupId);
                var parameterOwnerId = new SqlParameter("@OwnerID", SqlDbType.UniqueIdentifier);
                if (agentGroup.OwnerId != System.Guid.Empty)
                {
                    parameterOwnerId.Value = agentGroup.OwnerId;
                }

                sqlCommand.Parameters.Add(parameterOwnerId);
                sqlCommand.Parameters.Add(new SqlParameter("@AgentGroupLevel", SqlDbType.VarChar, 50) { Value = agentGroup.AgentGroupLevel });
                sqlCommand.ExecuteNonQuery();

                // The output value is read back only for new groups; for existing ones the DTO's
                // id is returned unchanged.
                if (agentGroup.AgentGroupId == System.Guid.Empty)
                {
                    // The value is turned into a Guid through its string form, so a missing output
                    // value throws here instead of yielding Guid.Empty.
                    var agentGroupIdString = (sqlCommand.Parameters["@AgentGroupID"] as SqlParameter).Value.ToString();
                    agentGroup.AgentGroupId = new System.Guid(agentGroupIdString);
                }

                return agentGroup.AgentGroupId;
            }
        }
    }
}
