/*
 * Loads one user row, by ID or by name, into a UserDto. It then fills three lists on that DTO from
 * the same open connection: the direct child companies of the user's company, the assigned
 * companies that have a parent, and the previous password hashes. Both Execute overloads only
 * choose the SQL text and parameter, and LoadUser does the work. Loading by name is not read-only,
 * because its batch first resets the login-failure state of a user whose lockout time has passed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class LoadUserCommand : ILoadUserCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadUserCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public UserDto Execute(Guid userId)
        {
            return LoadUser(LOAD_USER_BY_USER_ID_SQL, new SqlParameter("@UserId", userId));
        }

        public UserDto Execute(string userName)
        {
            return LoadUser(LOAD_USER_BY_NAME_SQL, new SqlParameter("@UserName", userName));
        }

        /// <summary>
        /// The three follow-up queries need the companyId and userId read from the user row, so
        /// they run only after that row is found. When no row matches, none of them run and null is
        /// returned.
        /// </summary>
        private UserDto LoadUser(string sql, IDataParameter userParameter)
        {
            UserDto userDto = null;
            using (var connection = databaseFactory.GetDbConnection())
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.CommandType = CommandType.Text;

                    command.Parameters.Add(userParameter);

                    // Each reader is disposed before the next command executes, because a SQL
                    // Server connection without multiple active result sets allows only one open
                    // reader at a time.
                    using (var userDataReader = command.ExecuteReader())
                    {
                        if (userDataReader.Read())
                        {
                            // Only the first row is read. If a user name matched more than one
                            // row, which one comes first is not fixed, since the query has no
                            // ORDER BY.
                            userDto = new UserDto(userDataReader);
                        }
                    }
                }

                if (userDto != null)
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = LOAD_CHILD_COMPANIES_BY_COMPANY_ID;
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(new SqlParameter("@CompanyId", userDto.companyId));

                        using (var dataReader = command.ExecuteReader())
                        {
                            userDto.PopulateChildCompanyIds(dataReader);
                        }
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = LOAD_ASSIGNED_COMPANIES_BY_USER_ID;
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(new SqlParameter("@UserId", userDto.userId));

                        using (var dataReader = command.ExecuteReader())
                        {
                            userDto.PopulateAssignedCompanyIds(dataReader);
                        }
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = LOAD_PREVIOUS_PASSWORD_HASHES_BY_USER_ID;
                        command.CommandType = CommandType.Text;
                        command.Parameters.Add(new SqlParameter("@UserId", userDto.userId));

                        using (var dataReader = command.ExecuteReader())
                        {
                            userDto.PopulatePreviousPasswordHashes(dataReader);
                        }
                    }
                }
            }

            return userDto;
        }

        /// <summary>
        /// MaximumLoginFails and LockoutTime are not User columns. They are company preferences
        /// looked up per row through dbo.udfGetCompanyPreference for the user's CompanyID.
        /// </summary>
        private static readonly string LOAD_USER_BY_USER_ID_SQL = @"
            SELECT 
                UserID, 
                UserName,
                HashedPassword,
                CompanyID,   
                RoleID,
                LoginFails,
                MaximumLoginFails = dbo.udfGetCompanyPreference(CompanyID, 'MaximumLoginFails'),
                LastLoginAttempt,
                LockoutTime = dbo.udfGetCompanyPreference(CompanyID, 'LockoutTime'),
                Disabled,
                FirstName,
                LastName,
                ForceChangePassword,
                CreatorID,
                PasswordSetDate,
                ExternalUserID,
                ExternalUserPasswordChanged,
                PublicKey,
                EncryptedHashedPassword,
                ForceChangeMultiFactorAuthentication,
                PhoneNumber
            FROM 
                [User]
            WHERE 
                UserID = @UserId
        ";

        /// <summary>
        /// The UPDATE runs before the SELECT in the same batch, so the returned row already shows
        /// the reset. It fires only when the minutes since LastLoginAttempt exceed the company
        /// LockoutTime. With a LockoutTime of 30, an attempt 31 minutes ago gives DATEDIFF 31 &gt;
        /// 30: LoginFails is cleared and both login times are set to the current UTC time. An
        /// attempt 30 minutes ago leaves the row unchanged. A NULL LastLoginAttempt or a NULL
        /// preference makes the comparison unknown, so nothing is updated.
        /// </summary>
        private static readonly string LOAD_USER_BY_NAME_SQL = @"
            UPDATE
                [User]
              SET
              LoginFails = 0,
                LastLoginTimeStamp = GETUTCDATE(),
                LastLoginAttempt = GETUTCDATE()
              WHERE
                UserName = @UserName AND
                DATEDIFF(minute, LastLoginAttempt, GETUTCDATE()) > dbo.udfGetCompanyPreference(CompanyID, 'LockoutTime')

            SELECT 
                UserID, 
                UserName,
                HashedPassword,
                CompanyID,
                RoleID,
                LoginFails,
                MaximumLoginFails = dbo.udfGetCompanyPreference(CompanyID, 'MaximumLoginFails'),
                LastLoginAttempt,
                LockoutTime = dbo.udfGetCompanyPreference(CompanyID, 'LockoutTime'),
                Disabled,
                FirstName,
                LastName,
                ForceChangePassword,
                CreatorID,
                PasswordSetDate,
                ExternalUserID,
                ExternalUserPasswordChanged,
                PublicKey,
                EncryptedHashedPassword,
                ForceChangeMultiFactorAuthentication,
                PhoneNumber
            FROM 
                [User]
            WHERE 
                UserName = @UserName
        ";

        private static readonly string LOAD_CHILD_COMPANIES_BY_COMPANY_ID = @"
            SELECT CompanyID
                FROM [Company]
                WHERE ParentCompanyID = @CompanyId
        ";

        /// <summary>
        /// Assigned companies are limited to those that have a parent company, so a top-level
        /// company listed in UserCompany is left out.
        /// </summary>
        private static readonly string LOAD_ASSIGNED_COMPANIES_BY_USER_ID = @"
            SELECT uc.CompanyID
                FROM [UserCompany] uc
                INNER JOIN [Company] c ON uc.CompanyID = c.CompanyID
                WHERE UserID = @UserId
                    AND c.ParentCompanyID IS NOT NULL
        ";

        /// <summary>
        /// Hashes come newest first, ordered by PasswordSetDate descending.
        /// </summary>
        private static readonly string LOAD_PREVIOUS_PASSWORD_HASHES_BY_USER_ID = @"
            SELECT HashedPassword
                FROM [UserPasswordHistory]
                WHERE UserID = @UserId
                ORDER BY PasswordSetDate Desc
        ";
    }
}
