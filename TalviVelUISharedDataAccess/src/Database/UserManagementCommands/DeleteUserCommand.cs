/*
 * Removes a user's rows from several databases on one connection and in one transaction. It runs
 * the message-user procedure, then the agent-group and user-agent procedures, then an inline
 * DELETE of vault-profile links, and finally the user procedure. Three command objects share the
 * transaction. The second and third command each run two statements, and their parameters are
 * cleared in between. The user ID is sent as its string form to the stored procedures and as a
 * uniqueidentifier to the inline DELETE. Any exception rolls back every step and is rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.Helpers;

namespace TalviVel.UI.Shared.DataAccess.Database.UserManagementCommands
{
    /// <summary>
    /// Deletes the user and all user activity.
    /// </summary>
    public class DeleteUserCommand
    {
        private readonly IUserManagementDatabase userManagementDatabase;

        #region Constants

        /// <summary>
        /// The "db..name" form resolves to the object in the default schema of the named database.
        /// </summary>
        internal const string DELETE_MESSAGE_USER = "SiteManagement..DeleteMessageUser";
        internal const string DELETE_AGENT_GROUP = "WebCC..DeleteAgentGroup";
        internal const string DELETE_USER_AGENT = "WebCC..DeleteUserAgent";
        /// <summary>
        /// This table name is unqualified, so it resolves against whichever database the connection
        /// is currently using.
        /// </summary>
        internal const string DELETE_USER_VAULTPROFILES_BY_USERID = "DELETE FROM User_VaultProfile WHERE UserID = @UserID";
        /// <summary>
        /// The user record is removed last, after all the per-user data above.
        /// </summary>
        internal const string DELETE_USER = "UserManagement..DeleteUser";

        #endregion

        #region Constructor

        public DeleteUserCommand(IUserManagementDatabase userManagementDatabase)
        {
            if (userManagementDatabase == null)
            {
                throw new ArgumentNullException("userManagementDatabase");
            }

            this.userManagementDatabase = userManagementDatabase;
        }

        #endregion

        #region Methods

        public void Execute(Guid userId)
        {
            using (var dbConnection = userManagementDatabase.GetDbConnection())
            {
                dbConnection.Open();
                using (var dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        using (var dbCommand = dbConnection.CreateCommand())
                        {
                            dbCommand.Connection = dbConnection;
                            dbCommand.Transaction = dbTransaction;
                            dbCommand.CommandText = DELETE_MESSAGE_USER;
                            dbCommand.CommandType = CommandType.StoredProcedure;
                            // Guid.ToString() with no format gives the 36-character hyphenated
                            // form, which fits the declared size of 38.
                            var parameter_UserID = new SqlParameter("@UserID", SqlDbType.VarChar, 38) { Value = userId.ToString() };
                            dbCommand.Parameters.Add(parameter_UserID);

                            dbCommand.ExecuteNonQuery();
                        }

                        using (var dbCommand = dbConnection.CreateCommand())
                        {
                            dbCommand.Connection = dbConnection;
                            dbCommand.Transaction = dbTransaction;
                            dbCommand.CommandText = DELETE_AGENT_GROUP;
                            dbCommand.CommandType = CommandType.StoredProcedure;
                            var parameter_OwnerID = new SqlParameter("@OwnerID", SqlDbType.VarChar, 38) { Value = userId.ToString() };
                            dbCommand.Parameters.Add(parameter_OwnerID);

                            dbCommand.ExecuteNonQuery();

                            dbCommand.CommandText = DELETE_USER_AGENT;
                            dbCommand.CommandType = CommandType.StoredProcedure;
                            // Clearing drops @OwnerID, so only @UserID reaches the next procedure.
                            dbCommand.Parameters.Clear();

                            // This time the size is 36, which exactly matches the length of the
                            // string form of the Guid.
                            var parameter_UserIdForUserAgent = new SqlParameter("@UserID", SqlDbType.VarChar, 36) { Value = userId.ToString() };
                            dbCommand.Parameters.Add(parameter_UserIdForUserAgent);

                            dbCommand.ExecuteNonQuery();
                        }

                        using (var dbCommand = dbConnection.CreateCommand())
                        {
                            dbCommand.Connection = dbConnection;
                            dbCommand.Transaction = dbTransaction;
                            dbCommand.CommandText = DELETE_USER_VAULTPROFILES_BY_USERID;
                            dbCommand.CommandType = CommandType.Text;
                            // The inline DELETE compares against the Guid itself, so it is typed
                            // as UniqueIdentifier rather than as a string.
                            var parameter_UserIDAsGuid = new SqlParameter("@UserID", SqlDbType.UniqueIdentifier) { Value = userId };
                            dbCommand.Parameters.Add(parameter_UserIDAsGuid);

                            dbCommand.ExecuteNonQuery();

                            dbCommand.CommandText = DELETE_USER;
                            dbCommand.CommandType = CommandType.StoredProcedure;
                            // The Guid-typed parameter from the inline DELETE is removed before
                            // the string-typed @UserID is added for the procedure.
                            dbCommand.Parameters.Clear();

                            var parameter_UserIDForUser = new SqlParameter("@UserID", SqlDbType.VarChar, 36) { Value = userId.ToString() };
                            dbCommand.Parameters.Add(parameter_UserIDForUser);

                            dbCommand.ExecuteNonQuery();
                        }

                        // Nothing is kept unless every one of the five statements succeeded.
                        dbTransaction.Commit();
                    }
                    catch (Exception)
                    {
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }
        }

        #endregion
    }
}
