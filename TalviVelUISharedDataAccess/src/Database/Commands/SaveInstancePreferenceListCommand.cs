/*
 * Saves application-wide preferences, which carry no company id, through the SavePreference stored
 * procedure. Both Execute overloads open a connection, start a transaction, send one procedure
 * call per preference and commit, rolling back and rethrowing on any failure. The second overload
 * also validates its input and first stores the preference level through
 * SaveCompanyPreferenceLevel with Guid.Empty as the company id. It then hands the list to
 * SaveInstancePreferences within the same transaction.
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
    /// This class represents a Database command which provides the functionality to save all the application preference information to the database.
    /// </summary>
    public class SaveInstancePreferenceListCommand : ISaveInstancePreferenceListCommand
    {
        #region Fields

        /// <summary>
        /// Set only in the constructor, after a null check, and used to obtain each connection.
        /// </summary>
        private IDatabaseFactory databaseFactory;

        #endregion

        #region Constructors and Destructor

        public SaveInstancePreferenceListCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the list inside one transaction, so either every preference is saved or none is;
        /// an empty list commits a transaction that made no calls. Unlike the other overload, this
        /// one saves no preference level and does not validate the list.
        /// </summary>
        public void Execute(List<PreferenceDto> instancePreferenceList)
        {
            using (var connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();
                IDbTransaction transaction = connection.BeginTransaction();
                try
                {
                    // ElementAt on a List uses its indexer, so each lookup is direct and the calls
                    // follow list order starting at index 0.
                    for (var count = 0; count < instancePreferenceList.Count; count++)
                    {
                        var command = connection.CreateCommand();
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = "SavePreference";
                        command.Transaction = transaction;

                        // New parameters are built on every pass because one SqlParameter can
                        // belong to only one command at a time.
                        var parmInstancePreferenceName = new SqlParameter("@PreferenceName", SqlDbType.NVarChar, 50);
                        var parmInstancePreferenceValue = new SqlParameter("@PreferenceValue", SqlDbType.VarChar, 50);

                        parmInstancePreferenceName.Value = instancePreferenceList.ElementAt(count).Name;
                        parmInstancePreferenceValue.Value = instancePreferenceList.ElementAt(count).Value;

                        command.Parameters.Add(parmInstancePreferenceName);
                        command.Parameters.Add(parmInstancePreferenceValue);

                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <exception cref="ArgumentNullException">
        /// instancePreferenceList is <see langword="null" />.
        /// <para>
        /// - or -
        /// </para>
        /// preferenceLevel is an empty string (&quot;&quot;) or <see langword="null" />.
        /// </exception>
        public void Execute(IEnumerable<PreferenceDto> instancePreferenceList, string preferenceLevel)
        {
            // Null and empty lists are both refused with ArgumentNullException, and so is an empty
            // level. These checks run before the connection opens, so nothing is written when they
            // fail.
            if (instancePreferenceList == null || instancePreferenceList.Count() == 0)
            {
                throw new ArgumentNullException("instancePreferenceList");
            }

            if (string.IsNullOrEmpty(preferenceLevel))
            {
                throw new ArgumentNullException("preferenceLevel");
            }

            using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();

                IDbTransaction transaction = dbConnection.BeginTransaction();

                try
                {
                    // The level is saved before the preferences, and a failure in either rolls
                    // both back.
                    this.SaveInstancePreferenceLevel(preferenceLevel, dbConnection, transaction);
                    this.SaveInstancePreferences(instancePreferenceList, dbConnection, transaction);

                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();

                    throw;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Save instance preference level.
        /// </summary>
        /// <param name="instancePreferenceLevel">Preference Level.</param>
        /// <param name="dbConnection">Database connection to use.</param>
        /// <param name="dbTransaction">Database transaction to use.</param>
        private void SaveInstancePreferenceLevel(string instancePreferenceLevel, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            var command = dbConnection.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "SaveCompanyPreferenceLevel"; // This procedure will work in this case as well because of the respective parameters provided
            command.Transaction = dbTransaction;

            // Assign the parameters to the command
            var parmCompanyId = new SqlParameter("@CompanyID", SqlDbType.UniqueIdentifier);
            var parmPreferenceLevel = new SqlParameter("@PreferenceLevel", SqlDbType.NVarChar, 25);

            // Guid.Empty is the one company id the company command refuses, so the level sent here
            // never carries an id that the company command would send.
            parmCompanyId.Value = Guid.Empty;
            parmPreferenceLevel.Value = instancePreferenceLevel;

            command.Parameters.Add(parmCompanyId);
            command.Parameters.Add(parmPreferenceLevel);

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Save instance preferences.
        /// </summary>
        /// <param name="instancePreferenceList">Preference List.</param>
        /// <param name="dbConnection">Database connection to use.</param>
        /// <param name="dbTransaction">Database transaction to use.</param>
        private void SaveInstancePreferences(IEnumerable<PreferenceDto> instancePreferenceList, IDbConnection dbConnection, IDbTransaction dbTransaction)
        {
            // Each item becomes one SavePreference call with only a name and a value. The caller's
            // transaction is attached, so a failure leaves none of the calls committed.
            foreach (var property in instancePreferenceList)
            {
                var command = dbConnection.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "SavePreference";
                command.Transaction = dbTransaction;

                // Assign the parameters to the command
                var parmCompanyId = new SqlParameter("@PreferenceName", SqlDbType.NVarChar, 50);
                var parmPreferenceValue = new SqlParameter("@PreferenceValue", SqlDbType.VarChar, 50);

                parmCompanyId.Value = property.Name;
                parmPreferenceValue.Value = property.Value;

                command.Parameters.Add(parmCompanyId);
                command.Parameters.Add(parmPreferenceValue);

                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
