/*
 * Loads every preference returned by the "LoadPreferenceList" stored procedure as a name/value
 * PreferenceDto, except the one named AllowRetentionModificationsForDA, which is dropped. The
 * connection factory is required at construction. Each Execute call opens its own connection and
 * disposes it when the list is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class LoadPreferenceListCommand : ILoadPreferenceListCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadPreferenceListCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null) { throw new ArgumentNullException("databaseFactory"); }
            this.databaseFactory = databaseFactory;
        }

        public List<PreferenceDto> Execute()
        {
            using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
            {
                dbConnection.Open();
                IDbCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.CommandText = "LoadPreferenceList";
                IDataReader dataReader = dbCommand.ExecuteReader();

                var preferences = new List<PreferenceDto>();
                while (dataReader.Read())
                {
                    PreferenceDto preferenceDto = CreateInstancePreferenceFromDataReader(dataReader);

                    // DO NOT load this preference in both 'SUM Configuration > General > Application Restrictions' and 'NSM Configuration > General > Preferences'
                    if (preferenceDto.Name != "AllowRetentionModificationsForDA")
                    {
                        preferences.Add(preferenceDto);
                    }

                }
                // An empty list is returned when the procedure yields no rows or only the excluded
                // preference.
                return preferences;
            }
        }


        /// <summary>
        /// Both columns must hold strings; a DBNull in either fails the string cast and stops the
        /// whole load.
        /// </summary>
        internal static PreferenceDto CreateInstancePreferenceFromDataReader(IDataReader dataReader)
        {
            return new PreferenceDto
            {
                Name = (string)dataReader["PreferenceName"],
                Value = (string)dataReader["PreferenceValue"]
            };
        }
    }
}
