/*
 * Replaces all vault profiles owned by one user with the supplied list, inside one transaction. It
 * first deletes every VaultProfile row whose ID appears in the user's User_VaultProfile links.
 * Then, for each DTO, it inserts the profile and a link row from the user to it in a single batch.
 * IDs, creators and creation times are written as the DTOs give them; nothing is generated here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    internal class SaveVaultProfileListCommand : ISaveVaultProfileListCommand {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// The subquery runs before this call adds any links, so only profiles linked before the
        /// call are removed.
        /// </summary>
        internal const string DELETE_VAULT_PROFILES_SQL = @"
      DELETE
      FROM VaultProfile 
      WHERE VaultProfileID IN (
        SELECT VaultProfileId 
        FROM User_VaultProfile 
        WHERE UserId = @UserId
      )
    ";

        internal const string INSERT_VAULT_PROFILE_SQL = @"
      INSERT INTO VaultProfile (
        VaultProfileID,
        VaultProfileName,
        VaultName,
        IPAddress,
        Account,
        Username,
        Password,
        CreatedBy,
        CreatedOn,
        VaultType
      )
      VALUES (
        @VaultProfileID,
        @VaultProfileName,
        @VaultName,
        @IPAddress,
        @Account,
        @Username,
        @Password,
        @CreatedBy,
        @CreatedOn,
        @VaultType
      )

      INSERT INTO User_VaultProfile (
        UserId,
        VaultProfileId
      )
      VALUES (
        @UserId,
        @VaultProfileID
      )
    ";

        public SaveVaultProfileListCommand(IDatabaseFactory databaseFactory) {
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid userId, IEnumerable<VaultProfileDto> vaultProfileDtos) {
            using (IDbConnection connection = databaseFactory.GetDbConnection()) {
                connection.Open();
                IDbTransaction transaction = connection.BeginTransaction();
                try {
                    IDbCommand deleteDatabaseCommand = connection.CreateCommand();
                    deleteDatabaseCommand.CommandText = DELETE_VAULT_PROFILES_SQL;
                    deleteDatabaseCommand.CommandType = CommandType.Text;
                    deleteDatabaseCommand.Transaction = transaction;
                    deleteDatabaseCommand.Parameters.Add(new SqlParameter("@UserId", userId));
                    // The delete runs first inside the transaction, so an empty vaultProfileDtos
                    // removes all of the user's profiles and adds none.
                    deleteDatabaseCommand.ExecuteNonQuery();

                    // Each DTO gets its own command on the shared connection and transaction; a
                    // failure on any item rolls back the delete and all earlier inserts.
                    foreach (VaultProfileDto vaultProfile in vaultProfileDtos) {
                        IDbCommand command = connection.CreateCommand();
                        command.CommandText = INSERT_VAULT_PROFILE_SQL;
                        command.CommandType = CommandType.Text;
                        command.Transaction = transaction;
                        command.Parameters.Add(new SqlParameter("@UserId", userId));
                        command.Parameters.Add(new SqlParameter("@VaultProfileID", vaultProfile.VaultProfileID));
                        command.Parameters.Add(new SqlParameter("@VaultProfileName", vaultProfile.VaultProfileName));
                        command.Parameters.Add(new SqlParameter("@VaultName", vaultProfile.VaultName));
                        command.Parameters.Add(new SqlParameter("@IPAddress", vaultProfile.IPAddress));
                        command.Parameters.Add(new SqlParameter("@Account", vaultProfile.Account));
                        command.Parameters.Add(new SqlParameter("@Username", vaultProfile.UserName));
                        command.Parameters.Add(new SqlParameter("@Password", vaultProfile.Password));
                        command.Parameters.Add(new SqlParameter("@CreatedBy", vaultProfile.CreatedBy));
                        // CreatedOn comes from the DTO rather than from the server clock.
                        command.Parameters.Add(new SqlParameter("@CreatedOn", vaultProfile.CreatedOn));
                        command.Parameters.Add(new SqlParameter("@VaultType", vaultProfile.VaultType));

                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
                catch (Exception) {
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
