namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using System.Transactions;

  /// <summary>
  /// Command for fetching or creating a user report token.
  /// </summary>
  public class GetUserReportTokenCommand : IGetUserReportTokenCommand
  {
    /// <summary>
    /// The database Factory for use in querying the database
    /// </summary>
    private readonly IDatabaseFactory databaseFactory;

    /// <summary>
    /// Selects a Report token from the database
    /// </summary>
    internal const string SQL_SELECT_USER_REPORT_TOKEN = @"
                  SELECT Token FROM UserReportToken 
                  WHERE UserId = @UserId AND ScheduleId = @ScheduleId AND ReportType = @ReportType";

    /// <summary>
    /// Inserts a new Report token to the database
    /// </summary>
    internal const string SQL_INSERT_USER_REPORT_TOKEN = @"
                  INSERT INTO UserReportToken (
                    Token,
                    UserId,
                    ScheduleId,
                    ReportType
                  )
                  VALUES (
                    @Token,
                    @UserId,
                    @ScheduleId,
                    @ReportType
                  )";

    /// <summary>
    /// Initializes a new instance of the GetUserReportTokenCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public GetUserReportTokenCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    /// <summary>
    /// Execute method to invoke the command.
    /// </summary>
    /// <param name="userId">userId for whom to get or create Report token.</param>
    /// <param name="scheduleId">A synthecit id for a report generation (mostly used for generating share link)</param>
    /// <param name="reportType">Report type for whom to get or create Report token.</param>
    /// <param name="createTokenIfNotPresent">A flag that tells whether to create the token in cases where it doesnt exist already. If this value is false, reject the token creation in this command. </param>
    /// <returns>The guid token value</returns>
    public Guid Execute(Guid userId, int scheduleId, string reportType, bool createTokenIfNotPresent)
    {
      Guid returnValue = Guid.Empty;

      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        // The scope is created before Open so the connection enlists in it and the read and insert
        // run as one transaction.
        using (TransactionScope scope = new TransactionScope())
        {
          dbConnection.Open();
          IDbCommand dbCommand = dbConnection.CreateCommand();
          try
          {
            // Both helpers reuse one command and clear its parameters before adding their own.
            returnValue = GetUserReportTokenCommand.LoadToken(dbCommand, userId, scheduleId, reportType);

            // Complete is called only when a token was created; a read that finds a token ends the
            // scope without Complete, which changes nothing because it wrote nothing.
            if (returnValue == Guid.Empty && createTokenIfNotPresent)
            {
              returnValue = GetUserReportTokenCommand.CreateToken(dbCommand, userId, scheduleId, reportType);
              scope.Complete();
            }
            else if (returnValue == Guid.Empty && !createTokenIfNotPresent)
            {
              throw new DataAccessException(DataAccessException.ReasonType.CannotFindReportTokenAsAnExistingReportToken);
            }
          }
          catch (Exception)
          {
            // The explicit rollback makes sure that a failed insert or a not-found error commits
            // nothing before the exception is passed on.
            Transaction.Current.Rollback();
            throw;
          }
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Load report token from database
    /// </summary>
    /// <param name="dbCommand">IDbCommand</param>
    /// <param name="userId">userId for whom to get or create Report token.</param>
    /// <param name="scheduleId">A synthecit id for a report generation (mostly used for generating share link)</param>
    /// <param name="reportType">Report type for whom to get or create Report token.</param>
    /// <returns>Token being loaded or Guid.Empty if no token exists</returns>
    private static Guid LoadToken(IDbCommand dbCommand, Guid userId, int scheduleId, string reportType)
    {
      dbCommand.CommandType = CommandType.Text;
      dbCommand.CommandText = SQL_SELECT_USER_REPORT_TOKEN;

      dbCommand.Parameters.Clear();
      dbCommand.Parameters.Add(new SqlParameter("@UserID", userId));
      dbCommand.Parameters.Add(new SqlParameter("@ScheduleId", scheduleId));
      dbCommand.Parameters.Add(new SqlParameter("@ReportType", reportType));

      Guid returnValue;
      // ExecuteScalar returns null when no row matches, and that case maps to Guid.Empty.
      object actualValue = dbCommand.ExecuteScalar();

      if (actualValue != null)
      {
        // Convert the value to Guid.
        returnValue = new System.Guid(actualValue.ToString());
      }
      else
      {
        // Did not get a value for the UserReportToken -  return Guid.Empty.
        returnValue = Guid.Empty;
      }

      return returnValue;
    }

    /// <summary>
    /// Create report token from database
    /// </summary>
    /// <param name="dbCommand">IDbCommand</param>
    /// <param name="userId">userId for whom to get or create Report token.</param>
    /// <param name="scheduleId">A synthecit id for a report generation (mostly used for generating share link)</param>
    /// <param name="reportType">Report type for whom to get or create Report token.</param>
    /// <returns>Token being created</returns>
    private static Guid CreateToken(IDbCommand dbCommand, Guid userId, int scheduleId, string reportType)
    {
      // The new token is made on the client and returned without reading it back.
      Guid result = System.Guid.NewGuid();

      dbCommand.CommandType = CommandType.Text;
      dbCommand.CommandText = SQL_INSERT_USER_REPORT_TOKEN;

      dbCommand.Parameters.Clear();
      dbCommand.Parameters.Add(new SqlParameter("@UserID", userId));
      dbCommand.Parameters.Add(new SqlParameter("@ScheduleId", scheduleId));
      dbCommand.Parameters.Add(new SqlParameter("@ReportType", reportType));
      dbCommand.Parameters.Add(new SqlParameter("@Token", result));

      dbCommand.ExecuteNonQuery();
      return result;
    }
  }
}
