/*
 * Holds one user account row: identity, role, password and lockout data, and MFA and
 * external-login fields. It also holds three lists: child companies, assigned companies and
 * previous password hashes. The parameterless constructor creates all three lists, so none of them
 * is null after construction. The reader constructor first chains to it, then maps the reader's
 * current row; it never calls Read. The Populate methods are called afterwards, each with its own
 * reader. Each one clears its list and then reads every remaining row, so it expects a reader
 * positioned before the first row and leaves that reader exhausted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TalviVel.UI.Shared.DataAccess.Helpers;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class UserDto
    {
        public Guid userId;
        public Guid companyId;
        public string userName;
        public string hashedPassword;
        public int roleId;
        public bool disabled;
        public string firstName;
        public string lastName;
        public Guid creatorId;
        public bool forceToChangePassword;
        public DateTime passwordSetDate;
        /// <summary>
        /// Built from the LockoutTime column, read as minutes.
        /// </summary>
        public TimeSpan lockoutTime;
        public int maximumLoginFails;
        public int loginFails;
        public DateTime lastLoginAttempt;
        public List<Guid> childCompanyIds;
        public List<Guid> assignedCompanyIds;
        public string externalUserId;
        public bool? externalUserPasswordChanged;
        public string publicKey;
        public bool forceChangeMultiFactorAuthentication;

        public string PhoneNumber { get; set; }
        /// <summary>
        /// The private setter means callers can only change the list's contents, mainly through
        /// PopulatePreviousPasswordHashes.
        /// </summary>
        public List<string> PreviousPasswordHashes { get; private set; }

        public string EncryptedSha1HashedPassword { get; set; }

        public UserDto()
        {
            childCompanyIds = new List<Guid>();
            assignedCompanyIds = new List<Guid>();
            PreviousPasswordHashes = new List<string>();
        }

        public UserDto(IDataReader dataReader)
            : this()
        {
            // The reader must already be on a row. The company lists and password history are not
            // filled here.
            userId = SqlHelper.GetGuid(dataReader, "UserID");
            userName = SqlHelper.GetString(dataReader, "UserName");
            hashedPassword = SqlHelper.GetString(dataReader, "HashedPassword");
            companyId = SqlHelper.GetGuid(dataReader, "CompanyID");
            roleId = SqlHelper.GetInt(dataReader, "RoleID");
            disabled = SqlHelper.GetBoolean(dataReader, "Disabled");
            firstName = SqlHelper.GetString(dataReader, "FirstName");
            lastName = SqlHelper.GetString(dataReader, "LastName");
            forceToChangePassword = SqlHelper.GetBoolean(dataReader, "ForceChangePassword");
            forceChangeMultiFactorAuthentication = SqlHelper.GetBoolean(dataReader, "ForceChangeMultiFactorAuthentication");
            passwordSetDate = SqlHelper.GetDateTime(dataReader, "PasswordSetDate");
            lastLoginAttempt = SqlHelper.GetDateTime(dataReader, "LastLoginAttempt");
            // The column is treated as minutes: 30 gives 00:30:00, and 90 gives 01:30:00.
            lockoutTime = new TimeSpan(0, SqlHelper.GetInt(dataReader, "LockoutTime"), 0);
            loginFails = SqlHelper.GetInt(dataReader, "LoginFails");
            maximumLoginFails = SqlHelper.GetInt(dataReader, "MaximumLoginFails");
            creatorId = SqlHelper.GetGuid(dataReader, "CreatorID");
            externalUserId = SqlHelper.GetString(dataReader, "ExternalUserID");
            // Nullable, so a missing value can be told apart from false.
            externalUserPasswordChanged = SqlHelper.GetNullableBoolean(dataReader, "ExternalUserPasswordChanged");
            publicKey = SqlHelper.GetString(dataReader, "PublicKey");
            // The EncryptedHashedPassword column maps to EncryptedSha1HashedPassword.
            EncryptedSha1HashedPassword = SqlHelper.GetString(dataReader, "EncryptedHashedPassword");
            PhoneNumber = SqlHelper.GetString(dataReader, "PhoneNumber");
        }

        public void PopulateChildCompanyIds(IDataReader dataReader)
        {
            // Clearing first means a second call replaces the list instead of appending to it. A
            // reader with no rows leaves the list empty.
            childCompanyIds.Clear();

            while (dataReader.Read())
            {
                // Each row's CompanyID is added in reader order. Duplicate ids are kept.
                childCompanyIds.Add(SqlHelper.GetGuid(dataReader, "CompanyID"));
            }
        }

        public void PopulateAssignedCompanyIds(IDataReader dataReader)
        {
            // Same pattern as the child-company list, but filled into assignedCompanyIds from each
            // row's CompanyID.
            assignedCompanyIds.Clear();

            while (dataReader.Read())
            {
                assignedCompanyIds.Add(SqlHelper.GetGuid(dataReader, "CompanyID"));
            }
        }

        /// <summary>
        /// Filling out DTO Properties
        /// </summary>
        public void PopulatePreviousPasswordHashes(IDataReader dataReader)
        {
            // Replaces the history with each row's HashedPassword value, in the order the reader
            // returns them.
            PreviousPasswordHashes.Clear();

            while (dataReader.Read())
            {
                PreviousPasswordHashes.Add(SqlHelper.GetString(dataReader, "HashedPassword"));
            }
        }
    }
}
