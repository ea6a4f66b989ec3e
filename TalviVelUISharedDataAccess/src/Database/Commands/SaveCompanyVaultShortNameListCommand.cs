/*
 * Saves a company's vault short names through the SaveCompanyVaultShortNames stored procedure
 * inside a transaction. The names are sent as one comma-joined string, and the procedure returns a
 * comma-separated list of names it rejected. That list is split into the result. For example,
 * names a and b are sent as "a,b", and an output of "b," returns just b. Any exception rolls the
 * transaction back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
  public class SaveCompanyVaultShortNameListCommand : ISaveCompanyVaultShortNameListCommand
  {
    private IDatabaseFactory databaseFactory;

    public SaveCompanyVaultShortNameListCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public IEnumerable<string> Execute(Guid companyId, List<string> vaultShortNames)
    {
      using (var dbConnection = databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        // The procedure call is committed or rolled back as one unit through this transaction.
        var transaction = dbConnection.BeginTransaction();

        try
        {
          var invalidShortNames = new List<string>();
          var dbCommand = dbConnection.CreateCommand();
          dbCommand.CommandType = CommandType.StoredProcedure;
          dbCommand.Transaction = transaction;
          dbCommand.CommandText = "SaveCompanyVaultShortNames";

          var companyIdParam = new SqlParameter("@CompanyID", SqlDbType.UniqueIdentifier) { Value = companyId };
          // A null list throws inside the try, so it also rolls back and rethrows.
          var vaultShortNameParam = new SqlParameter("@VaultShortNameList", SqlDbType.NVarChar, -1) { Value = string.Join(",", vaultShortNames.ToArray()) };
          var invalidShortNamesParam = new SqlParameter("@InvalidShortNames", SqlDbType.NVarChar, -1) { Direction = ParameterDirection.Output };

          dbCommand.Parameters.Add(companyIdParam);
          dbCommand.Parameters.Add(vaultShortNameParam);
          dbCommand.Parameters.Add(invalidShortNamesParam);

          dbCommand.ExecuteNonQuery();

          // The output parameter's value is already set once ExecuteNonQuery returns, so reading
          // it after the commit is fine.
          transaction.Commit();

          // If the procedure leaves the output NULL, the value is DBNull, whose ToString is empty,
          // so no names are reported invalid.
          if (!string.IsNullOrEmpty(invalidShortNamesParam.Value.ToString()))
          {
            invalidShortNames.AddRange(invalidShortNamesParam.Value.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
          }

          return invalidShortNames;
        }
        catch
        {
          transaction.Rollback();
          throw;
        }
      }
    }
  }
}
