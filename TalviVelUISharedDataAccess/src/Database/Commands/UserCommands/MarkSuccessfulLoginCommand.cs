namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// Command for marking a successful login of a user.
  /// </summary>
  public class MarkSuccessfulLoginCommand : IMarkSuccessfulLoginCommand
  {
    #region Fields
    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the MarkSuccessfulLoginCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public MarkSuccessfulLoginCommand(IDatabaseFactory databaseFactory)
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
    /// Execute method to invoke the command.
    /// </summary>
    /// <param name="userId">userId that logged-in successfully</param>
    public void Execute(string userId)
    {
      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        IDbCommand dbCommand = dbConnection.CreateCommand();

        dbCommand.CommandType = CommandType.StoredProcedure;
        // The command type is set twice; only the last assignment counts.
        dbCommand.CommandText = "MarkSuccessfulLogin";
        dbCommand.CommandType = CommandType.StoredProcedure;

        dbCommand.Parameters.Add(new SqlParameter("@UserID", userId));

        dbCommand.ExecuteNonQuery();
      }
    }
    #endregion Public Methods
  }
}
