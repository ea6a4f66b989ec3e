namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  /// <summary>
  /// A command that retrieves and removes a Temp authentication token used while changing the password.
  /// </summary>
  public class PopTempAuthTokenCommand : IPopTempAuthTokenCommand
  {
    #region Fields
    /// <summary>
    /// The database factory
    /// </summary>
    private readonly IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the PopTempAuthTokenCommand class.
    /// </summary>
    /// <param name="databaseFactory">The database factory</param>
    public PopTempAuthTokenCommand(IDatabaseFactory databaseFactory)
    {
      // No null check here, so a null factory only fails when Execute runs.
      this.databaseFactory = databaseFactory;
    }
    #endregion Construction/Initilization

    #region Public Methods
    /// <summary>
    /// Returns a specified TempSessionToken, if found. Also deletes it from the db.
    /// </summary>
    /// <param name="token">The token that is requested and to be deleted from the database.</param>
    /// <param name="userName">Name of the user.</param>
    /// <returns>
    /// the requested guid string of token
    /// </returns>
    /// <remarks>
    /// This command does not need to worry about deleting old tokens that are out of date because the next
    /// command to be execution should be the UpdatePassword command which will delete old tokens.
    /// </remarks>
    public System.Guid Execute(string userName, System.Guid token)
    {
      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        IDbCommand dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandType = CommandType.Text;
        // The delete and the read happen in one statement, so a token can be popped only once,
        // even by concurrent callers.
        dbCommand.CommandText =
            @"DELETE FROM [UserTempToken] WITH (ROWLOCK) 
                                        OUTPUT deleted.[CreatedOn] AS CreatedOn, deleted.[LifeTimeInSeconds] AS LifeTimeInSeconds
                                        WHERE [Token] = @token and [UserName] = @userName";

        // add parameters
        dbCommand.Parameters.Add(new SqlParameter("@token", token));
        dbCommand.Parameters.Add(new SqlParameter("@userName", userName));

        // With no matching row these defaults stay, and the count check below rejects the token.
        System.DateTime createdOn = DateTime.MinValue;
        int lifeTimeInSeconds = 0;

        // make sure that we are only deleting/selecting one token
        int tokenSelection = 0;

        // a datareader is needed because the above DELETE command outputs the values of the rows it deletes.
        IDataReader dataReader = dbCommand.ExecuteReader();
        while (dataReader.Read())
        {
          // More than one matching row also fails the check below, although all of them are
          // already deleted.
          tokenSelection++;
          createdOn = dataReader.GetDateTime(0);
          lifeTimeInSeconds = dataReader.GetInt32(1);
        }

        // check that were conditions are correct (i.e. only one token was selected/deleted and it exists, and it has not expired)
        if (tokenSelection != 1 ||
          DateTime.UtcNow - createdOn > TimeSpan.FromSeconds(lifeTimeInSeconds))
        {
          // in either case, it was not meant to be
          return Guid.Empty;
        }

        // return the requested token since former checks succeeded.
        return token;
      }
    }
    #endregion Public Methods
  }
}
