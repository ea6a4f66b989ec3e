/*
 * Writes a CompanyDto through one of two stored procedures. An empty CompanyId means create
 * through CreateCompany; any other id means update through SaveCompany. AddParameters builds the
 * same parameter set for both. For creation only, it adds @CreatorID and makes @CompanyID
 * input-output. It adds @ParentCompanyID only when a parent is set. Execute returns the id the
 * procedure writes back for a new company, or the caller's id unchanged for an update.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    using DataTransferObjects;

    public class SaveCompanyCommand : ISaveCompanyCommand
    {
        private readonly IDatabaseFactory _databaseFactory;

        public SaveCompanyCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            _databaseFactory = databaseFactory;
        }

        public Guid Execute(CompanyDto company)
        {
            using (var dbConnection = _databaseFactory.GetDbConnection())
            {
                dbConnection.Open();

                // Guid.Empty is the only marker for a new company; any other id is sent as an
                // update to that id.
                bool isNewCompany = company.CompanyId == Guid.Empty;
                using (var dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = isNewCompany ? "CreateCompany" : "SaveCompany";
                    dbCommand.CommandType = CommandType.StoredProcedure;

                    AddParameters(company, isNewCompany, dbCommand);

                    dbCommand.ExecuteNonQuery();

                    // For a creation the procedure's value for @CompanyID is parsed back into a
                    // Guid, which throws FormatException if it is not a GUID string. For an update
                    // the parameter is input-only and is not read.
                    return isNewCompany ? new Guid(((SqlParameter)dbCommand.Parameters["@CompanyID"]).Value.ToString()) : company.CompanyId;
                }

            }
        }

        /// <summary>
        /// With CommandType.StoredProcedure SqlClient binds parameters by name, so the order they
        /// are added in does not matter to the procedure.
        /// </summary>
        private static void  AddParameters(CompanyDto company, bool isNewCompany, IDbCommand dbCommand)
        {
            // The id travels as a 36-character string, the exact length of a hyphenated GUID,
            // rather than as a uniqueidentifier.
            SqlParameter companyIdParam = new SqlParameter("@CompanyID", SqlDbType.VarChar, 36)
            {
                Value = company.CompanyId.ToString()
            };

            if (isNewCompany)
            {
                // InputOutput lets CreateCompany return the generated id through the same
                // parameter, and Execute reads that value back.
                companyIdParam.Direction = ParameterDirection.InputOutput;
                dbCommand.Parameters.Add(new SqlParameter("@CreatorID", company.CreatorId));
            }

            dbCommand.Parameters.Add(companyIdParam);

            SqlParameter companyNameParam = new SqlParameter("@CompanyName", SqlDbType.NVarChar, -1)
            {
                Value = company.CompanyName
            };
            // String properties are assigned directly, so a null property leaves Value null.
            // SqlClient treats a null Value as a parameter that was not supplied, not as SQL NULL,
            // unlike the DBNull handling for CloudStorageLimitInGb below.
            dbCommand.Parameters.Add(companyNameParam);

            // With an explicit Size, SqlClient sends at most that many characters, so a longer
            // value is cut to 50 here and to the declared size on the other text parameters.
            SqlParameter contactParam = new SqlParameter("@Contact", SqlDbType.NVarChar, 50)
            {
                Value = company.Contact
            };
            dbCommand.Parameters.Add(contactParam);

            SqlParameter addressLine1Param = new SqlParameter("@AddressLine1", SqlDbType.NVarChar, 50)
            {
                Value = company.AddressLine1
            };
            dbCommand.Parameters.Add(addressLine1Param);

            SqlParameter addressLine2Param = new SqlParameter("@AddressLine2", SqlDbType.NVarChar, 50)
            {
                Value = company.AddressLine2
            };
            dbCommand.Parameters.Add(addressLine2Param);

            SqlParameter cityParam = new SqlParameter("@City", SqlDbType.NVarChar, 50)
            {
                Value = company.City
            };
            dbCommand.Parameters.Add(cityParam);

            SqlParameter stateParam = new SqlParameter("@State", SqlDbType.NVarChar, 50)
            {
                Value = company.State
            };
            dbCommand.Parameters.Add(stateParam);

            SqlParameter countryParam = new SqlParameter("@Country", SqlDbType.NVarChar, 100)
            {
                Value = company.Country
            };
            dbCommand.Parameters.Add(countryParam);

            SqlParameter phoneParam = new SqlParameter("@Phone", SqlDbType.NVarChar, 50)
            {
                Value = company.Phone
            };
            dbCommand.Parameters.Add(phoneParam);

            SqlParameter faxParam = new SqlParameter("@Fax", SqlDbType.NVarChar, 50)
            {
                Value = company.Fax
            };
            dbCommand.Parameters.Add(faxParam);

            SqlParameter emailParam = new SqlParameter("@Email", SqlDbType.NVarChar, 100)
            {
                Value = company.Email
            };
            dbCommand.Parameters.Add(emailParam);

            SqlParameter wrAccessLevelParam = new SqlParameter("@WRAccessLevel", SqlDbType.VarChar, 50)
            {
                Value = company.WRAccessLevel
            };
            dbCommand.Parameters.Add(wrAccessLevelParam);


            SqlParameter disabledParam = new SqlParameter("@Disabled", SqlDbType.Bit)
            {
                Value = company.Disabled
            };
            // Disabled, AllowChildCompanies and AdminCanOverrideCompanyPreference are sent as bit
            // values.
            dbCommand.Parameters.Add(disabledParam);

            //This parameter specifies the retention settings for company
            SqlParameter retentionOverrideParam = new SqlParameter("@RetentionOverride", SqlDbType.VarChar, 50)
            {
                Value = company.RetentionOverride
            };
            dbCommand.Parameters.Add(retentionOverrideParam);

            SqlParameter externalAccountIdParam = new SqlParameter("@ExternalAccountID", SqlDbType.NVarChar, 255)
            {
                Value = company.ExternalAccountId
            };
            dbCommand.Parameters.Add(externalAccountIdParam);

            // With no parent set, @ParentCompanyID is left out entirely rather than sent empty.
            if (company.ParentCompanyId != Guid.Empty)
            {
                SqlParameter idParentCompanyId = new SqlParameter("@ParentCompanyID", SqlDbType.VarChar, 36)
                {
                    Value = company.ParentCompanyId.ToString()
                };

                dbCommand.Parameters.Add(idParentCompanyId);
            }

            SqlParameter vaultReportGroupNameIdParentCompanyId = new SqlParameter("@VaultReportGroupName", SqlDbType.NVarChar, 50)
            {
                Value = company.VaultReportGroupName
            };
            dbCommand.Parameters.Add(vaultReportGroupNameIdParentCompanyId);

	    SqlParameter allowChildCompaniesParam = new SqlParameter("@AllowChildCompanies", SqlDbType.Bit)
            {
                Value = company.AllowChildCompanies
            };

            dbCommand.Parameters.Add(allowChildCompaniesParam);


            SqlParameter AdminCanOverrideCompanyPreferenceParam = new SqlParameter("@AdminCanOverrideCompanyPreference", SqlDbType.Bit)
            {
                Value = company.AdminCanOverrideCompanyPreference
            };

            dbCommand.Parameters.Add(AdminCanOverrideCompanyPreferenceParam);

            // The null-coalescing to DBNull.Value makes a missing limit reach the procedure as an
            // explicit SQL NULL.
            SqlParameter cloudStorageLimitInGbParam = new SqlParameter("@CloudStorageLimitInGb", SqlDbType.Int)
            {
               Value = (object)company.CloudStorageLimitInGb ?? DBNull.Value,
               IsNullable = true
            };
            dbCommand.Parameters.Add(cloudStorageLimitInGbParam);
        }
    }
}
