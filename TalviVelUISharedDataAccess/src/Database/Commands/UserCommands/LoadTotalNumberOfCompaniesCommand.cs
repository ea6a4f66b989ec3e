namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;

  /// <summary>
  /// Command for Loading Total Number of Companies for a given site.
  /// </summary>
  public class LoadTotalNumberOfCompaniesCommand : ILoadTotalNumberOfCompaniesCommand
  {
    #region Fields
    /// <summary>
    /// The Get Total Number of Companies SQL
    /// </summary>
    internal const string GetTotalNumberOfCompaniesSQL =
        "SELECT ISNULL(COUNT(*), 0) FROM Company where CompanyID <> '00000000-0000-0000-0000-000000000000'";

    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the LoadTotalNumberOfCompaniesCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public LoadTotalNumberOfCompaniesCommand(IDatabaseFactory databaseFactory)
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
    /// <returns>Number of companies in the site</returns>
    public int Execute()
    {
      using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        IDbCommand dbCommand = dbConnection.CreateCommand();

        dbCommand.Connection = dbConnection;
        dbCommand.CommandText = GetTotalNumberOfCompaniesSQL;
        dbCommand.CommandType = CommandType.Text;

        // COUNT(*) returns int in SQL Server, so the cast holds; ISNULL never changes the count.
        return (int)dbCommand.ExecuteScalar();
      }
    }
    #endregion Public Methods
  }
}
