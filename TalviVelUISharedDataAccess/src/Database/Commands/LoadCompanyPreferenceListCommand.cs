/*
 * Reads a company's preferences at one preference level through the
 * LoadCompanyPreferencesByPreferenceLevel stored procedure and returns them as name/value DTOs.
 * The AllowRetentionModificationsForDA entry is left out of the result. Execute checks its
 * arguments, opens a connection from the factory and binds two typed parameters. It then turns
 * each row into a DTO through CreatePreferenceFromDataReader.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

#endregion

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class LoadCompanyPreferenceListCommand : ILoadCompanyPreferenceListCommand
    {
        private readonly IDatabaseFactory _databaseFactory;


        public LoadCompanyPreferenceListCommand(IDatabaseFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            _databaseFactory = factory;
        }

        public IEnumerable<PreferenceDto> Execute(Guid companyId, string preferenceLevel)
        {
            // An empty guid is rejected with ArgumentNullException, the same exception type as a
            // missing level, so callers cannot tell the two failures apart by type.
            if (companyId == Guid.Empty)
            {
                throw new ArgumentNullException("comanyId");
            }

            if (string.IsNullOrEmpty(preferenceLevel))
            {
                throw new ArgumentNullException("preferenceLevel");
            }

            using (var cn = _databaseFactory.GetDbConnection())
            {
                cn.Open();

                var cmd = cn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "LoadCompanyPreferencesByPreferenceLevel";

                var companyIdParam = new SqlParameter("@CompanyId", SqlDbType.UniqueIdentifier) { Value = companyId };
                // The level is bound as nvarchar with size 25; SqlClient truncates a longer input
                // string to that size.
                var preferenceLevelParam = new SqlParameter("@PreferenceLevel", SqlDbType.NVarChar, 25) { Value = preferenceLevel };
                cmd.Parameters.Add(companyIdParam);
                cmd.Parameters.Add(preferenceLevelParam);

                var reader = cmd.ExecuteReader();

                var preferences = new List<PreferenceDto>();
                // All rows are copied into the list before returning, because the connection is
                // closed when the using block ends and a lazily read sequence could no longer be
                // read.
                while (reader.Read())
                {
                    var preference = CreatePreferenceFromDataReader(reader);
                    //Filtering out AllowRetentionModificationsForDA preference.
                    if (preference.Name != "AllowRetentionModificationsForDA")
                        preferences.Add(preference);
                }

                return preferences;
            }
        }

        /// <summary>
        /// Each row must carry non-null PreferenceName and PreferenceValue columns. A DBNull in
        /// either makes the string cast throw InvalidCastException.
        /// </summary>
        private PreferenceDto CreatePreferenceFromDataReader(IDataRecord dataReader)
        {
            return new PreferenceDto()
            {
                Name = (string)dataReader["PreferenceName"],
                Value = (string)dataReader["PreferenceValue"],
            };
        }
    }
}
