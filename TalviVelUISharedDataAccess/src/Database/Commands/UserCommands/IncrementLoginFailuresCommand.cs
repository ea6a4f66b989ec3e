namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// Command for incrementing a user's login failures.
  /// </summary>
  public class IncrementLoginFailuresCommand : IIncrementLoginFailuresCommand
  {
    #region Fields
    /// <summary>
    /// The database Factory for use in querying the database
    /// </summary>
    private IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization

    /// <summary>
    /// Initializes a new instance of the IncrementLoginFailuresCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database Factory to be used when querying the database.
    /// </param>
    public IncrementLoginFailuresCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }
    #endregion Construction/Initilization

    #region Public Methods
    /// <summary>
    /// Execute method so that class can be used as a command.
    /// </summary>
    /// <param name="userId">userId that wants to log-in.</param>
    public void Execute(string userId)
    {
      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        IDbCommand dbCommand = dbConnection.CreateCommand();

        // The command type is set twice; only the last assignment counts.
        dbCommand.CommandType = CommandType.StoredProcedure;
        dbCommand.CommandText = "IncreaseLoginFails";
        dbCommand.CommandType = CommandType.StoredProcedure;

        // The user id is passed as a string, unlike the GUID parameter of ResetLockedUserCommand.
        dbCommand.Parameters.Add(new SqlParameter("@UserID", userId));

        dbCommand.ExecuteNonQuery();
      }
    }
    #endregion Public Methods
  }
}
