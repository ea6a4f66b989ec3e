namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;

  /// <summary>
  /// Command for Loading Total Number of Users.
  /// </summary>
  public class LoadTotalNumberOfUsersCommand : ILoadTotalNumberOfUsersCommand
  {
    #region Fields

    /// <summary>
    /// The Get Total Number of Users SQL
    /// </summary>
    internal const string GetTotalNumberOfUsersSQL =
        "SELECT ISNULL(COUNT(*), 0) FROM [User]";

    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the LoadTotalNumberOfUsersCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public LoadTotalNumberOfUsersCommand(IDatabaseFactory databaseFactory)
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
    /// <returns>A populated Load total number of users DataTransferObject</returns>
    public int Execute()
    {
      using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        IDbCommand dbCommand = dbConnection.CreateCommand();

        dbCommand.Connection = dbConnection;
        dbCommand.CommandText = GetTotalNumberOfUsersSQL;
        dbCommand.CommandType = CommandType.Text;

        // COUNT(*) returns int in SQL Server, so the cast holds.
        return (int)dbCommand.ExecuteScalar();
      }
    }
    #endregion Public Methods
  }
}
