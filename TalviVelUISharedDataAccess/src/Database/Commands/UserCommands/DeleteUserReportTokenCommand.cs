namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// Command for deleting a user report token.
  /// </summary>
  public class DeleteUserReportTokenCommand : IDeleteUserReportTokenCommand
  {
    /// <summary>
    /// The database Factory for use in querying the database
    /// </summary>
    private readonly IDatabaseFactory databaseFactory;

    /// <summary>
    /// deletes a Report token from the database
    /// </summary>
    private const string deleteCommand =
        "DELETE FROM UserReportToken WHERE token = @token and userId = @userId";

    /// <summary>
    /// Initializes a new instance of the DeleteUserReportTokenCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public DeleteUserReportTokenCommand(IDatabaseFactory databaseFactory)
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
    /// <param name="userId">userId for whom to delete Report token.</param>
    /// <param name="token">The token to be deleted</param>
    /// <returns>The guid token value</returns>
    public Guid Execute(Guid userId, Guid token)
    {
      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        IDbCommand dbCommand = dbConnection.CreateCommand();

        dbCommand.CommandType = CommandType.Text;
        dbCommand.CommandText = deleteCommand;

        dbCommand.Parameters.Add(new SqlParameter("@userId", userId));
        dbCommand.Parameters.Add(new SqlParameter("@token", token));

        // Zero rows means no token with this id belongs to this user, and that is reported as an
        // error instead of passing silently.
        if (dbCommand.ExecuteNonQuery() == 0)
        {
          throw new DataAccessException(DataAccessException.ReasonType.ToBeDeletedTokenIsNotFound);
        }
      }

      // The token passed in is returned unchanged.
      return token;
    }
  }
}
