/*
 * Creates or updates a row in the [User] table from a UserDto and reports the outcome as a
 * SaveUserResult. Execute picks the path from the DTO's userId: Guid.Empty means a new user and
 * runs CREATE_USER_SQL, and any other value runs UPDATE_USER_SQL against that ID. Each batch does
 * its duplicate checks and the write in one round trip, then hands back a numeric code that is
 * cast to SaveUserResult. Every parameter goes through GetSqlParameter, so C# nulls reach the
 * database as SQL NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands {
    internal class SaveUserCommand : ISaveUserCommand {
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// The insert batch checks UserName before ExternalUserID, so a request that clashes on
        /// both reports UserNameExists. The SaveUserResult values are concatenated into the text as
        /// integers, which keeps the returned codes in step with the enum. The server supplies the
        /// new UserID from NEWID() and both CreatedOn and PasswordSetDate from GetUTCDate(). The
        /// final SELECT returns one row with UserID and ReturnCode even when the insert was
        /// skipped.
        /// </summary>
        internal string CREATE_USER_SQL =
          @"
    DECLARE @RETURNCODE int     
    DECLARE @UserID UniqueIdentifier   
    SET @UserID = NEWID()

    IF EXISTS (SELECT * FROM [User] WHERE UserName = @UserName)
      SET @RETURNCODE = " + (int)SaveUserResult.UserNameExists + @"
    ELSE
        IF EXISTS (SELECT * FROM [User] WHERE ExternalUserID = @ExternalUserID)
          SET @RETURNCODE = " + (int)SaveUserResult.ExternalUserIDExists + @"
    ELSE BEGIN
        INSERT INTO [User] ( 
          UserID, 
          CompanyID, 
          UserName, 
          HashedPassword, 
          FirstName, 
          LastName, 
          RoleID, 
          CreatorID, 
          CreatedOn, 
          ForceChangePassword, 
          Disabled, 
          PasswordSetDate,
          ExternalUserID,
          ExternalUserPasswordChanged,
          EncryptedHashedPassword,
          ForceChangeMultiFactorAuthentication,
          PhoneNumber
        )
        VALUES (
          @UserID, 
          @CompanyID, 
          @UserName, 
          @HashedPassword, 
          @FirstName, 
          @LastName, 
          @RoleID, 
          @CreatorID, 
          GetUTCDate(), 
          @ForceChangePassword, 
          @Disabled,
          GetUTCDate(),
          @ExternalUserID,
          @ExternalUserPasswordChanged,
          @EncryptedHashedPassword,
          @ForceChangeMultiFactorAuthentication,
          @PhoneNumber
        )
      Set @ReturnCode = " + (int)SaveUserResult.Success + @"
    END
    SELECT UserID = @UserID, ReturnCode = @ReturnCode
";

        /// <summary>
        /// The update batch first loads the stored ExternalUserID and ExternalUserPasswordChanged
        /// of the target row. It returns UserWasNotFound if the ID is absent, or UserNameExists if
        /// another user already has the name. A user with no external ID, or whose flag is already
        /// 1, takes the first UPDATE. Otherwise the second UPDATE also sets
        /// ExternalUserPasswordChanged to 1 when the hash changes and to 0 when it doesn't. In
        /// both, the right-hand HashedPassword is the pre-update value, so PasswordSetDate moves
        /// only when a different hash is supplied.
        /// </summary>
        internal string UPDATE_USER_SQL =
        @"
      DECLARE @RETURNCODE int
      DECLARE @ExternalUserID as nvarchar(255)
      DECLARE @ExternalUserPasswordChanged bit
      SELECT @ExternalUserID = ExternalUserID,  @ExternalUserPasswordChanged = ExternalUserPasswordChanged From [User] WHERE UserId = @UserId

      IF NOT EXISTS (SELECT * FROM [User] WHERE UserId = @UserId) 
        SET @RETURNCODE = " + (int)SaveUserResult.UserWasNotFound + @" 
      ELSE
        IF EXISTS (SELECT * FROM [User] WHERE UserName = @UserName AND UserId <> @UserId)
          SET @RETURNCODE = " + (int)SaveUserResult.UserNameExists + @"
      ELSE 
        BEGIN
          IF (@ExternalUserID Is NULL OR @ExternalUserPasswordChanged = 1)
              UPDATE 
                [User] 
              SET 
                UserName = @UserName, 
                HashedPassword = @HashedPassword,
                FirstName = @FirstName,
                LastName = @LastName,
                Disabled = @Disabled,
                RoleId = @RoleId,
                ForceChangePassword = @ForceChangePassword,
                PasswordSetDate = Case When HashedPassword <> @HashedPassword Then GetUTCDate() Else PasswordSetDate End,
                EncryptedHashedPassword = @EncryptedHashedPassword,
                ForceChangeMultiFactorAuthentication = @ForceChangeMultiFactorAuthentication,
                PhoneNumber = @PhoneNumber,
                LoginFails = @LoginFailures,
                LastLoginAttempt = @LastLoginAttempt
              WHERE 
                UserId = @UserId
          ELSE
              UPDATE 
                [User] 
              SET 
                UserName = @UserName, 
                HashedPassword = @HashedPassword,
                FirstName = @FirstName,
                LastName = @LastName,
                Disabled = @Disabled,
                RoleId = @RoleId,
                ForceChangePassword = @ForceChangePassword,
                PasswordSetDate = Case When HashedPassword <> @HashedPassword Then GetUTCDate() Else PasswordSetDate End,
                ExternalUserPasswordChanged = Case When HashedPassword <> @HashedPassword Then 1 Else 0 End,
                EncryptedHashedPassword = @EncryptedHashedPassword,
                ForceChangeMultiFactorAuthentication = @ForceChangeMultiFactorAuthentication,
                PhoneNumber = @PhoneNumber,
                LoginFails = @LoginFailures,
                LastLoginAttempt = @LastLoginAttempt
              WHERE 
                UserId = @UserId
           SET @RETURNCODE = " + (int)SaveUserResult.Success + @"
        END
    SELECT @RETURNCODE";

        public SaveUserCommand(IDatabaseFactory databaseFactory) {
            if (databaseFactory == null) {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Returns the code produced by the SQL. On a successful create it also writes the
        /// generated ID back into userDto.userId, so the caller's DTO then refers to the stored
        /// row. Exceptions from opening the connection or running the batch are not caught here.
        /// </summary>
        public SaveUserResult Execute(UserDto userDto) {
            if (userDto.userId == Guid.Empty) {
                using (var connection = databaseFactory.GetDbConnection()) {
                    SaveUserResult returnCode = SaveUserResult.Success;
                    // A Guid.Empty creator is stored as NULL rather than as an ID value.
                    Guid? creatorId = userDto.creatorId != Guid.Empty ? userDto.creatorId : (Guid?)null;
                    connection.Open();
                    IDbCommand command = connection.CreateCommand();
                    command.CommandText = CREATE_USER_SQL;
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(GetSqlParameter("@UserName", userDto.userName));
                    command.Parameters.Add(GetSqlParameter("@HashedPassword", userDto.hashedPassword));
                    command.Parameters.Add(GetSqlParameter("@FirstName", userDto.firstName));
                    command.Parameters.Add(GetSqlParameter("@LastName", userDto.lastName));
                    command.Parameters.Add(GetSqlParameter("@Disabled", userDto.disabled));
                    command.Parameters.Add(GetSqlParameter("@RoleID", userDto.roleId));
                    command.Parameters.Add(GetSqlParameter("@CompanyID", userDto.companyId));
                    command.Parameters.Add(GetSqlParameter("@ForceChangePassword", userDto.forceToChangePassword));
                    command.Parameters.Add(GetSqlParameter("@CreatorID", creatorId));
                    command.Parameters.Add(GetSqlParameter("@EncryptedHashedPassword", userDto.EncryptedSha1HashedPassword));
                    command.Parameters.Add(GetSqlParameter("@ForceChangeMultiFactorAuthentication", userDto.forceChangeMultiFactorAuthentication));
                    command.Parameters.Add(GetSqlParameter("@PhoneNumber", userDto.PhoneNumber));
                    IDbDataParameter externalUserIdParam = GetSqlParameter("@ExternalUserID", userDto.externalUserId);
                    IDbDataParameter externalUserPasswordChangedParam = GetSqlParameter("@ExternalUserPasswordChanged", false);
                    // For a user with an external ID, the password-changed flag starts as false.
                    // For a null or empty external ID the flag is sent as NULL. An empty string is
                    // still passed as @ExternalUserID itself, because GetSqlParameter maps only
                    // null.
                    if (String.IsNullOrEmpty(userDto.externalUserId)) {
                        externalUserPasswordChangedParam.Value = DBNull.Value;
                    }
                    command.Parameters.Add(externalUserIdParam);
                    command.Parameters.Add(externalUserPasswordChangedParam);
                    using (IDataReader reader = command.ExecuteReader()) {
                        if (reader.Read()) {
                            // The batch returns a freshly generated UserID even when it skipped
                            // the insert, so the ID is copied to the DTO only when the code is
                            // Success.
                            returnCode = (SaveUserResult)reader["ReturnCode"];
                            if (returnCode != SaveUserResult.Success) {
                                return returnCode;
                            } else {
                                userDto.userId = (Guid)reader["UserID"];
                            }
                        }
                    }
                    // If the reader yields no row, the initial Success value is returned and
                    // userId stays Guid.Empty.
                    return returnCode;
                }
            } else {
                using (IDbConnection connection = databaseFactory.GetDbConnection()) {
                    connection.Open();
                    IDbCommand command = connection.CreateCommand();
                    command.CommandText = UPDATE_USER_SQL;
                    command.CommandType = CommandType.Text;
                    // No ExternalUserID or ExternalUserPasswordChanged parameter is sent on
                    // update; the batch reads both from the stored row and never changes the
                    // external ID.
                    command.Parameters.Add(GetSqlParameter("@UserId", userDto.userId));
                    command.Parameters.Add(GetSqlParameter("@UserName", userDto.userName));
                    command.Parameters.Add(GetSqlParameter("@HashedPassword", userDto.hashedPassword));
                    command.Parameters.Add(GetSqlParameter("@FirstName", userDto.firstName));
                    command.Parameters.Add(GetSqlParameter("@LastName", userDto.lastName));
                    command.Parameters.Add(GetSqlParameter("@Disabled", userDto.disabled));
                    command.Parameters.Add(GetSqlParameter("@RoleId", userDto.roleId));
                    command.Parameters.Add(GetSqlParameter("@ForceChangePassword", userDto.forceToChangePassword));
                    command.Parameters.Add(GetSqlParameter("@ForceChangeMultiFactorAuthentication", userDto.forceChangeMultiFactorAuthentication));
                    command.Parameters.Add(GetSqlParameter("@EncryptedHashedPassword", userDto.EncryptedSha1HashedPassword));
                    command.Parameters.Add(GetSqlParameter("@PhoneNumber", userDto.PhoneNumber));
                    // loginFails and lastLoginAttempt are written as given, so the DTO must carry
                    // their current values or the stored ones are overwritten.
                    command.Parameters.Add(GetSqlParameter("@LoginFailures", userDto.loginFails));
                    command.Parameters.Add(GetSqlParameter("@LastLoginAttempt", userDto.lastLoginAttempt));
                    // ExecuteScalar takes the first column of the first row, which is the batch's
                    // single SELECT @RETURNCODE.
                    return (SaveUserResult)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Replaces null with DBNull.Value so SqlClient sends SQL NULL; a SqlParameter whose Value
        /// is null is treated as not supplied.
        /// </summary>
        private static IDbDataParameter GetSqlParameter(string parameterName, object parameterValue) {
            return new SqlParameter(parameterName, parameterValue ?? DBNull.Value);
        }
    }
}
