/*
 * Writes one vault address to a VaultProfile row in UserManagement and to every VaultRegistration
 * row for that profile in WebCC. Both statements run on one connection and inside one transaction,
 * so either both tables change or neither does. A single command is reused for both statements,
 * and its parameters are cleared between them.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    /// <summary>
    /// Update Vault Address wherever it's used (VaultProfile & VaultRegistration)
    /// </summary>
    public class UpdateVaultAddressInVaultProfileAndRegistrationsByProfileIdCommand
    {
        #region Constants
        /// <summary>
        /// The three-part table name lets a connection to the WebCC database update the
        /// UserManagement database.
        /// </summary>
        internal const string UPDATE_VAULTPROFILESETTINGS_SQL = @"
                 BEGIN
                    UPDATE
                      [UserManagement].[dbo].[VaultProfile]
                    SET
                      IPAddress = @IPAddress      
                    WHERE
                      VaultProfileId=@VaultProfileId
                  END";

        /// <summary>
        /// The whole VaultAddresses value is overwritten with the single address passed in.
        /// </summary>
        internal const string UPDATE_VAULTREGISTRATIONSETTINGS_SQL = @"
                  BEGIN
                    UPDATE
                      [WebCC].[dbo].[VaultRegistration]
                    SET
                      VaultAddresses = @VaultAddresses      
                    WHERE
                      VaultProfileID=@VaultProfileId
                  END";


        private readonly IWebCcDatabase webCCDatabase;
        #endregion

        #region Constructor
        internal UpdateVaultAddressInVaultProfileAndRegistrationsByProfileIdCommand(IWebCcDatabase webCCDatabase)
        {
            if (webCCDatabase == null)
            {
                throw new ArgumentNullException("webCCDatabase");
            }

            this.webCCDatabase = webCCDatabase;
        }
        #endregion

        #region Methods

        internal virtual void Execute(Guid vaultProfileId, string vaultAddress)
        {
            // Null or empty addresses are rejected, but whitespace-only addresses pass.
            if (string.IsNullOrEmpty(vaultAddress))
            {
                throw new ArgumentNullException("vaultAddress");
            }

            using (var dbConnection = webCCDatabase.GetDbConnection())
            {
                dbConnection.Open();

                using (var dbTransaction = dbConnection.BeginTransaction())
                {
                    try
                    {
                        using (var dbCommand = dbConnection.CreateCommand())
                        {
                            // The command must be enlisted in the transaction to run on a
                            // connection that has a pending transaction.
                            dbCommand.Transaction = dbTransaction;
                            dbCommand.CommandText = UPDATE_VAULTPROFILESETTINGS_SQL;
                            dbCommand.CommandType = CommandType.Text;
                            dbCommand.Parameters.Add(new SqlParameter("@IPAddress", vaultAddress));
                            dbCommand.Parameters.Add(new SqlParameter("@VaultProfileId", vaultProfileId));
                            dbCommand.ExecuteNonQuery();

                            // Both statements declare @VaultProfileId, so keeping the old
                            // parameters would add that name twice.
                            dbCommand.Parameters.Clear();

                            dbCommand.CommandText = UPDATE_VAULTREGISTRATIONSETTINGS_SQL;
                            dbCommand.Parameters.Add(new SqlParameter("@VaultAddresses", vaultAddress));
                            dbCommand.Parameters.Add(new SqlParameter("@VaultProfileId", vaultProfileId));
                            // If the profile has no registrations, this updates zero rows without
                            // error.
                            dbCommand.ExecuteNonQuery();
                        }

                        dbTransaction.Commit();
                    }
                    catch
                    {
                        // If the second UPDATE fails, the rollback undoes the first UPDATE before
                        // the exception is rethrown.
                        dbTransaction.Rollback();
                        throw;
                    }
                }
            }
        }

        #endregion
    }
}
