/*
 * Stores one vault profile row and returns its ID, generating the ID when the DTO has none. The
 * insert is guarded by an existence check on VaultProfileID. A call with the ID of an existing
 * profile writes nothing and still returns that ID, so an existing row is never updated. The
 * statement runs inside a transaction that is committed on success and rolled back before
 * rethrowing on any exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    public class SaveVaultProfileCommand : ISaveVaultProfileCommand {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// IF NOT EXISTS and the INSERT run as one batch. The profile is not linked to any user
        /// here, unlike the insert in SaveVaultProfileListCommand.
        /// </summary>
        public const string SAVE_VAULT_PROFILE_SQL = @"
            IF NOT EXISTS (SELECT * FROM VaultProfile WHERE VaultProfileID=@VaultProfileId)
                BEGIN
                    INSERT into VaultProfile(
                      VaultProfileID,
                      VaultProfileName,
                      VaultName,
                      IPAddress,
                      Account,
                      Username,
                      [Password],
                      CreatedBy,
                      CreatedByRoleId,
                      CompanyID,
                      VaultType
                    )
                    VALUES (
                      @VaultProfileId,
                      @VaultProfileName,
                      @VaultName,
                      @IPAddress,
                      @Account,
                      @UserName,
                      @Password,
                      @CreatedBy,
                      @CreatedByRoleId,
                      @CompanyId,
                      @VaultType
                    )
                END
            ";

        public SaveVaultProfileCommand(IDatabaseFactory databaseFactory) {
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Saves a unique vault profile - not a set of profiles as in SaveVaultProfileListCommand
        /// </summary>
        public Guid Execute(VaultProfileDto vaultProfileDto) {
            using (IDbConnection connection = databaseFactory.GetDbConnection()) {
                connection.Open();
                IDbTransaction transaction = connection.BeginTransaction();
                try {
                    if (vaultProfileDto.VaultProfileID == Guid.Empty) {
                        // A Guid.Empty ID is replaced in the caller's DTO itself, so afterwards
                        // the DTO holds the ID that was written and the same ID is returned.
                        vaultProfileDto.VaultProfileID = Guid.NewGuid();
                    }

                    IDbCommand command = connection.CreateCommand();
                    command.CommandText = SAVE_VAULT_PROFILE_SQL;
                    command.CommandType = CommandType.Text;
                    command.Transaction = transaction;
                    command.Parameters.Add(new SqlParameter("@VaultProfileId", vaultProfileDto.VaultProfileID));
                    command.Parameters.Add(new SqlParameter("@VaultProfileName", vaultProfileDto.VaultProfileName));
                    command.Parameters.Add(new SqlParameter("@VaultName", vaultProfileDto.VaultName));
                    command.Parameters.Add(new SqlParameter("@IPAddress", vaultProfileDto.IPAddress));
                    command.Parameters.Add(new SqlParameter("@Account", vaultProfileDto.Account));
                    command.Parameters.Add(new SqlParameter("@UserName", vaultProfileDto.UserName));
                    command.Parameters.Add(new SqlParameter("@Password", vaultProfileDto.Password));
                    // CreatedBy and CreatedByRoleId come from the DTO; this statement writes no
                    // creation time.
                    command.Parameters.Add(new SqlParameter("@CreatedBy", vaultProfileDto.CreatedBy));
                    command.Parameters.Add(new SqlParameter("@CreatedByRoleId", vaultProfileDto.CreatedByRoleId));
                    command.Parameters.Add(new SqlParameter("@CompanyID", vaultProfileDto.CompanyID));
                    command.Parameters.Add(new SqlParameter("@VaultType", vaultProfileDto.VaultType));

                    // The affected-row count is ignored, so the caller cannot tell a new insert
                    // from a skipped one.
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    return vaultProfileDto.VaultProfileID;
                }
                catch (Exception) {
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
