/*
 * Deletes a company and the data tied to it across the UserManagement and WebCC databases in one
 * transaction. Execute first reads the IDs of the company's users. For each user it deletes owned
 * agent groups and user-agent links, then deletes the company's agents and finally the company
 * row. One command object enlisted in the transaction is reused for every statement. Each helper
 * resets the command's text, type and parameters before it runs. Any exception rolls back all
 * deletes and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.UserManagementCommands
{
    public class DeleteCompanyCommand
    {
        private readonly IUserManagementDatabase userManagementDb;

        #region Constants

        /// <summary>
        /// The statements use three-part names, so one connection can reach both the UserManagement
        /// and WebCC databases.
        /// </summary>
        internal const string SELECT_USERIDS_BY_COMPANYID = "SELECT UserId FROM [UserManagement].[dbo].[User] WHERE CompanyID = @CompanyID ";
        internal const string DELETE_AGENTGROUPS_BY_USERID = "DELETE FROM [WebCC].[dbo].[AgentGroup] WHERE OwnerID = @UserID";
        internal const string DELETE_USERAGENTS_BY_USERID = "DELETE FROM [WebCC].[dbo].[UserAgent] WHERE UserID = @UserID";
        internal const string DELETE_AGENTS_BY_COMPANYID = "DELETE FROM [WebCC].[dbo].[Agent] WHERE CompanyID = @CompanyID ";
        internal const string DELETE_COMPANY_BY_COMPANYID = "DELETE FROM [UserManagement].[dbo].[Company] WHERE CompanyID = @CompanyID";

        #endregion

        #region Constructor

        internal DeleteCompanyCommand(IUserManagementDatabase userManagementDatabase)
        {
            if (userManagementDatabase == null)
            {
                throw new ArgumentNullException("userManagementDatabase");
            }

            userManagementDb = userManagementDatabase;
        }

        #endregion

        #region Methods

        internal void Execute(Guid companyId)
        {
            using (IDbConnection dbConnection = userManagementDb.GetDbConnection())
            {
                dbConnection.Open();

                using (IDbTransaction dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        // Do delete stuff
                        using (IDbCommand dbCommand = dbConnection.CreateCommand())
                        {
                            // With a pending local transaction on the connection, ADO.NET
                            // providers such as SqlClient refuse to execute a command that is not
                            // enlisted in it.
                            dbCommand.Transaction = dbTransaction;

                            // The user IDs must be read before the per-user deletes, which are
                            // keyed by user rather than by company. If the company has no users,
                            // the loop does nothing and only the company-level deletes run.
                            List<Guid> userIdsBelongingToCompany = LoadUserIdsByCompanyId(companyId, dbCommand);
                            foreach (Guid userId in userIdsBelongingToCompany)
                            {
                                DeleteUserDataByUserId(userId, dbCommand, DELETE_AGENTGROUPS_BY_USERID);
                                DeleteUserDataByUserId(userId, dbCommand, DELETE_USERAGENTS_BY_USERID);
                            }
                            // The agents are removed before the Company row, so the company row
                            // goes last, after every other row that references it by CompanyID.
                            DeleteCompanyDataByCompanyId(companyId, dbCommand, DELETE_AGENTS_BY_COMPANYID);
                            DeleteCompanyDataByCompanyId(companyId, dbCommand, DELETE_COMPANY_BY_COMPANYID);
                        }
                        dbTransaction.Commit();
                    }
                    catch
                    {
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the SELECT on the shared command and collects each row's user ID into a new list.
        /// No matching users give an empty list.
        /// </summary>
        internal List<Guid> LoadUserIdsByCompanyId(Guid companyId, IDbCommand dbCommand)
        {
            var loadedUserIds = new List<Guid>();
            dbCommand.CommandText = SELECT_USERIDS_BY_COMPANYID;
            dbCommand.CommandType = CommandType.Text;
            // The command is shared between calls, so clearing stops a parameter left from an
            // earlier statement being sent again.
            dbCommand.Parameters.Clear();
            dbCommand.Parameters.Add(new SqlParameter("@CompanyID", companyId));

            IDataReader loadUserIdsReader = dbCommand.ExecuteReader();
            while (loadUserIdsReader.Read())
            {
                loadedUserIds.Add(SqlHelper.GetGuid(loadUserIdsReader, "UserID"));
            }
            // The reader must be closed before the same connection runs the next statement,
            // because a connection allows only one open reader at a time unless multiple active
            // result sets are enabled.
            loadUserIdsReader.Close();
            return loadedUserIds;
        }

        internal void DeleteUserDataByUserId(Guid userId, IDbCommand dbCommand, string sqlStatement)
        {
            dbCommand.CommandText = sqlStatement;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.Parameters.Clear();
            dbCommand.Parameters.Add(new SqlParameter("@UserID", userId));
            dbCommand.ExecuteNonQuery();
        }

        internal void DeleteCompanyDataByCompanyId(Guid companyId, IDbCommand dbCommand, string sqlStatement)
        {
            dbCommand.CommandText = sqlStatement;
            dbCommand.CommandType = CommandType.Text;
            dbCommand.Parameters.Clear();
            dbCommand.Parameters.Add(new SqlParameter("@CompanyID", companyId));
            dbCommand.ExecuteNonQuery();
        }
        #endregion
    }
}
