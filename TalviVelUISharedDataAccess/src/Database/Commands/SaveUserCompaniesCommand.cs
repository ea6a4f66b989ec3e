/*
 * Replaces a user's non-default company memberships in the UserCompany table. Inside one
 * transaction it deletes every row for the user with IsDefaultCompany = 0. It then inserts one
 * non-default row for each supplied company id. Rows flagged as the default company are never
 * touched. Any failure rolls the transaction back, so the user keeps the previous set.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;

  public class SaveUserCompaniesCommand : ISaveUserCompaniesCommand
  {
    private readonly IDatabaseFactory databaseFactory;

    internal const string DELETE_NON_DEFAULT_COMPANIES_SQL = @"DELETE FROM UserCompany WHERE IsDefaultCompany = 0 AND UserID = @UserID";

    internal const string INSERT_NON_DEFAULT_COMPANY_SQL = @"
                  INSERT INTO UserCompany (
                    UserID,
                    CompanyID,
                    IsDefaultCompany
                  )
                  VALUES (
                    @UserID,
                    @CompanyID,
                    0
                  )
            ";
    public SaveUserCompaniesCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    /// <summary>
    /// An empty list leaves the user with only default-company rows. Each list entry gets its own
    /// insert, so a duplicate id is inserted twice, and if the table rejects that, the whole change
    /// rolls back.
    /// </summary>
    public void Execute(Guid userId, List<Guid> companyIds)
    {
      using (var dbConnection = databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        var transaction = dbConnection.BeginTransaction();

        try
        {
          //Remove existing companies from UserCompany table
          var deleteCommand = dbConnection.CreateCommand();
          deleteCommand.CommandText = DELETE_NON_DEFAULT_COMPANIES_SQL;
          deleteCommand.CommandType = CommandType.Text;
          // SqlClient requires a command on a connection with a pending local transaction to have
          // that transaction assigned, which is why both the delete and every insert set it.
          deleteCommand.Transaction = transaction;

          // The parameter type is inferred from the Guid value.
          var idUserParam = new SqlParameter("@UserID", userId);
          deleteCommand.Parameters.Add(idUserParam);

          deleteCommand.ExecuteNonQuery();

          //re-populate UserCompany table with new companies
          foreach (var companyId in companyIds)
          {
            // Each insert gets a fresh command so its @UserID and @CompanyID parameters don't pile
            // up across iterations.
            var insertCommand = dbConnection.CreateCommand();
            insertCommand.CommandText = INSERT_NON_DEFAULT_COMPANY_SQL;
            insertCommand.CommandType = CommandType.Text;

            insertCommand.Transaction = transaction;
            insertCommand.Parameters.Add(new SqlParameter("@UserID", userId));
            insertCommand.Parameters.Add(new SqlParameter("@CompanyID", companyId));
            insertCommand.ExecuteNonQuery();
          }

          // The commit runs only after the delete and every insert succeed.
          transaction.Commit();
        }
        catch (Exception)
        {
          transaction.Rollback();
          throw;
        }
      }
    }
  }
}
