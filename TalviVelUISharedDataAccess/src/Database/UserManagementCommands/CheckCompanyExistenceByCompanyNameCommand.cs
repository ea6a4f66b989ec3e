/*
 * Counts the Company rows whose name equals the given name and reports whether there is at least
 * one. Execute gets a fresh connection from the injected database, opens it, runs the
 * parameterised COUNT query as a scalar, and disposes the command and connection when it returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.UserManagementCommands
{
    public class CheckCompanyExistenceByCompanyNameCommand
    {
        internal readonly IUserManagementDatabase userManagementDb;

        #region Constants

        /// <summary>
        /// COUNT(*) yields an int, and it yields 0 rather than NULL when no rows match. The scalar
        /// can therefore be cast straight to int.
        /// </summary>
        internal const string SELECT_CompanyId_BY_COMPANYNAME = "SELECT ISNULL(COUNT(*), 0) FROM [UserManagement].[dbo].[Company] WHERE CompanyName = @CompanyName";

        #endregion

        #region Constructor

        public CheckCompanyExistenceByCompanyNameCommand(IUserManagementDatabase userManagementDatabase)
        {
            if (userManagementDatabase == null)
            {
                throw new ArgumentNullException("userManagementDatabase");
            }
            userManagementDb = userManagementDatabase;
        }

        #endregion

        #region Methods

        public bool Execute(string companyName)
        {
            using (var dbConnection = userManagementDb.GetDbConnection())
            {
                dbConnection.Open();
                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = SELECT_CompanyId_BY_COMPANYNAME;
                    dbCommand.CommandType = CommandType.Text;
                    dbCommand.Parameters.Add(new SqlParameter("@CompanyName", companyName));

                    // For example, two matching rows give 2, and 2 != 0 returns true. No matching
                    // rows give 0, which returns false.
                    return (int)dbCommand.ExecuteScalar() != default(int);
                }
            }
        }

        #endregion
    }
}
