/*
 * Replaces the set of vault profiles linked to one user in the User_VaultProfile table. Every
 * existing link for the user is deleted, then one link row is inserted per supplied ID. Both steps
 * run in a single transaction on one connection, so the user ends up with either the old set or
 * the complete new set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    public class SaveUserVaultProfilesCommand : ISaveUserVaultProfilesCommand {
        private IDatabaseFactory databaseFactory;

        private const string SAVE_USER_VAULT_PROFILE_SQL = @"
                  INSERT INTO User_VaultProfile (
                    UserId,
                    VaultProfileId
                  )
                  VALUES (
                    @UserId,
                    @VaultProfileId
                  )
            ";

        private const string DELETE_USER_VAULT_PROFILES_SQL = @"
                  DELETE
                  FROM User_VaultProfile 
                  WHERE UserId = @UserId
            ";

        public SaveUserVaultProfilesCommand(IDatabaseFactory databaseFactory) {
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid userId, IEnumerable<Guid> vaultProfileIds) {
            using (IDbConnection connection = databaseFactory.GetDbConnection()) {
                connection.Open();
                IDbTransaction transaction = connection.BeginTransaction();
                try {
                    IDbCommand deleteDatabaseCommand = connection.CreateCommand();
                    deleteDatabaseCommand.CommandText = DELETE_USER_VAULT_PROFILES_SQL;
                    deleteDatabaseCommand.CommandType = CommandType.Text;
                    deleteDatabaseCommand.Transaction = transaction;
                    deleteDatabaseCommand.Parameters.Add(new SqlParameter("@UserId", userId));
                    // Deleting first makes the call a full replacement; an empty vaultProfileIds
                    // leaves the user with no links at all.
                    deleteDatabaseCommand.ExecuteNonQuery();

                    // Each ID gets its own command on the shared transaction, and a duplicate ID
                    // in the sequence produces one insert per occurrence.
                    foreach (var vaultProfileId in vaultProfileIds) {
                        IDbCommand command = connection.CreateCommand();
                        command.CommandText = SAVE_USER_VAULT_PROFILE_SQL;
                        command.CommandType = CommandType.Text;
                        command.Transaction = transaction;
                        command.Parameters.Add(new SqlParameter("@UserId", userId));
                        command.Parameters.Add(new SqlParameter("@VaultProfileId", vaultProfileId));

                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
                catch (Exception) {
                    // Any failure, including one in the delete, undoes the removal too before the
                    // exception is rethrown unchanged.
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
