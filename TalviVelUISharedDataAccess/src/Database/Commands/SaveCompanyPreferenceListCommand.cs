/*
 * Writes a company's preference name/value pairs through the SaveCompanyPreferences stored
 * procedure, one call per preference. The two-argument Execute makes these calls on its own open
 * connection without a transaction. The three-argument Execute validates its input, then inside
 * one transaction stores the company's preference level first and the list second, committing only
 * if every call succeeds. The private helpers take the caller's connection and transaction, so
 * they must run between BeginTransaction and Commit.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    #endregion

    /// <summary>
    /// This DB Command class is used to save all the company properties and its child-elements to the DB.
    /// </summary>
    public class SaveCompanyPreferenceListCommand : ISaveCompanyPreferenceListCommand
    {
        #region Fields

        /// <summary>
        /// Supplies the connection for every Execute call; it is checked for null in the
        /// constructor, so the methods use it without further checks.
        /// </summary>
        private readonly IDatabaseFactory _databaseFactory;

        #endregion

        #region Constructors and Destructor

        /// <exception cref="ArgumentNullException"><c>factory</c> is <see langword="null" />.</exception>
        public SaveCompanyPreferenceListCommand(IDatabaseFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            this._databaseFactory = factory;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sends one SaveCompanyPreferences call per item, and each call stands alone because no
        /// transaction is set. If the third call fails, the first two stay saved and the exception
        /// leaves through the using block, which disposes the connection. An empty list opens and
        /// closes the connection without making any call.
        /// </summary>
        public void Execute(IEnumerable<PreferenceDto> companyPreferenceList, Guid companyId)
        {
            using (var connection = this._databaseFactory.GetDbConnection())
            {
                connection.Open();

                foreach (var property in companyPreferenceList)
                {
                    // New parameter objects are built for each item because a SqlParameter can
                    // belong to only one command's parameter collection at a time.
                    var parmCompanyId = new SqlParameter("@CompanyID", SqlDbType.UniqueIdentifier);
                    var parmPreferenceName = new SqlParameter("@PreferenceName", SqlDbType.NVarChar, 50);
                    var parmPreferenceValue = new SqlParameter("@PreferenceValue", SqlDbType.VarChar, 50);

                    var command = connection.CreateCommand();
                    command.CommandText = "SaveCompanyPreferences";
                    command.CommandType = CommandType.StoredProcedure;

                    parmCompanyId.Value = companyId;
                    parmPreferenceName.Value = property.Name;
                    parmPreferenceValue.Value = property.Value;

                    command.Parameters.Add(parmPreferenceName);
                    command.Parameters.Add(parmPreferenceValue);
                    command.Parameters.Add(parmCompanyId);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// An empty preferenceLevel is reported as ArgumentNullException just like null, and
        /// Guid.Empty is refused as a company id; both checks run before any connection is opened.
        /// </summary>
        public void Execute(IEnumerable<PreferenceDto> companyPreferenceList, string preferenceLevel, Guid companyId)
        {
            if (string.IsNullOrEmpty(preferenceLevel))
            {
                throw new ArgumentNullException("preferenceLevel");
            }

            if (companyId == Guid.Empty)
            {
                throw new ArgumentNullException("companyId");
            }

            using (var dbConnection = this._databaseFactory.GetDbConnection())
            {
                dbConnection.Open();

                // The level and all preferences share this transaction, so a failure in any call
                // also undoes the level change.
                IDbTransaction transaction = dbConnection.BeginTransaction();

                try
                {
                    //save company prefrerences
                    this.SaveCompanyPreferenceLevel(preferenceLevel, companyId, dbConnection, transaction);

                    // A null or empty list is allowed here, and in that case only the level is
                    // saved and committed.
                    if (companyPreferenceList != null && companyPreferenceList.Any())
                    {
                        SaveCompanyPreferences(companyPreferenceList, companyId, dbConnection, transaction);
                    }

                    transaction.Commit();
                }
                catch
                {
                    // Rollback runs before the bare throw, which rethrows the original exception
                    // with its stack trace intact.
                    transaction.Rollback();

                    throw;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the level string, declared up to 25 characters, for the company through
        /// SaveCompanyPreferenceLevel. The command must carry the transaction because SqlClient
        /// refuses to run a command on a connection with a pending local transaction unless the
        /// command is enlisted in it.
        /// </summary>
        private void SaveCompanyPreferenceLevel(string preferenceLevel, Guid companyId, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            var command = dbConnection.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "SaveCompanyPreferenceLevel";
            command.Transaction = dbTransaction;

            var parmCompanyId = new SqlParameter("@CompanyID", SqlDbType.UniqueIdentifier);
            var parmPreferenceLevel = new SqlParameter("@PreferenceLevel", SqlDbType.NVarChar, 25);

            parmCompanyId.Value = companyId;
            parmPreferenceLevel.Value = preferenceLevel;

            command.Parameters.Add(parmCompanyId);
            command.Parameters.Add(parmPreferenceLevel);

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Makes the same per-item call as the two-argument Execute, but every command joins the
        /// caller's transaction, so the caller's Commit or Rollback decides whether any of them
        /// persist.
        /// </summary>
        private static void SaveCompanyPreferences(IEnumerable<PreferenceDto> companyPreferenceList, Guid companyId, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            foreach (var property in companyPreferenceList)
            {
                var parmCompanyId = new SqlParameter("@CompanyID", SqlDbType.UniqueIdentifier);
                var parmPreferenceName = new SqlParameter("@PreferenceName", SqlDbType.NVarChar, 50);
                var parmPreferenceValue = new SqlParameter("@PreferenceValue", SqlDbType.VarChar, 50);

                var command = dbConnection.CreateCommand();
                command.CommandText = "SaveCompanyPreferences";
                command.CommandType = CommandType.StoredProcedure;
                command.Transaction = dbTransaction;

                parmCompanyId.Value = companyId;
                parmPreferenceName.Value = property.Name;
                parmPreferenceValue.Value = property.Value;

                command.Parameters.Add(parmPreferenceName);
                command.Parameters.Add(parmPreferenceValue);
                command.Parameters.Add(parmCompanyId);

                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
