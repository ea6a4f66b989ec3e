namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// A command that generates a new Temp authentication token to be used while changing the password.
  /// </summary>
  public class CreateTempAuthTokenCommand : ICreateTempAuthTokenCommand
  {
    #region Fields
    /// <summary>
    /// The database factory
    /// </summary>
    private readonly IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the CreateTempAuthTokenCommand class.
    /// </summary>
    /// <param name="databaseFactory">The database factory</param>
    public CreateTempAuthTokenCommand(IDatabaseFactory databaseFactory)
    {
      // No null check here, so a null factory only fails when Execute runs.
      this.databaseFactory = databaseFactory;
    }
    #endregion Construction/Initilization

    #region Public Methods
    /// <summary>
    /// Generates a temporary authentication token
    /// </summary>
    /// <param name="userName">The username</param>
    /// <param name="lifeTimeInSeconds">Token life time in seconds</param>
    /// <returns>The token</returns>
    public System.Guid Execute(string userName, int lifeTimeInSeconds)
    {
      // The token is made on the client so it can be returned without reading it back.
      System.Guid guid = System.Guid.NewGuid();

      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        IDbCommand dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandType = CommandType.Text;
        // CreatedOn uses the server UTC clock; PopTempAuthTokenCommand compares it with
        // DateTime.UtcNow, so both sides work in UTC.
        dbCommand.CommandText =
            "INSERT INTO [UserTempToken] ([Token], [UserName], [CreatedOn], [LifeTimeInSeconds]) VALUES (@token, @userName, GETUTCDATE(), @lifeTimeInSeconds)";

        // add parameters
        dbCommand.Parameters.Add(new SqlParameter("@token", guid));
        dbCommand.Parameters.Add(new SqlParameter("@userName", userName));
        dbCommand.Parameters.Add(new SqlParameter("@lifeTimeInSeconds", lifeTimeInSeconds));
        dbCommand.ExecuteNonQuery();
      }

      return guid;
    }
    #endregion Public Methods
  }
}
