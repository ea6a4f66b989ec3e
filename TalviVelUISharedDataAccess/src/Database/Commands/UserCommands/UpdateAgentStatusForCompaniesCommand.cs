namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  using TalviVel.UI.Shared.DataAccess.Linq;

  /// <summary>
  /// Command for Updating Agent Status For Companies.
  /// </summary>
  public class UpdateAgentStatusForCompaniesCommand : IUpdateAgentStatusForCompaniesCommand
  {
    #region Fields
    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;

    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the UpdateAgentStatusForCompaniesCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public UpdateAgentStatusForCompaniesCommand(IDatabaseFactory databaseFactory)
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
    public void Execute()
    {
      using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        IDbCommand dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandType = CommandType.StoredProcedure;
        // The procedure refreshes the summary that LoadAgentStatusForCompaniesCommand reads along
        // with its last-updated time.
        dbCommand.CommandText = "UpdateAgentStatusForCompanies";
        dbCommand.ExecuteNonQuery();
      }
    }
    #endregion Public Methods
  }
}
