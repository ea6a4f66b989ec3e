namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;
  using System.Data.SqlClient;

  using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

  /// <summary>
  /// A command that updates the user's Password Set Date in the database.
  /// </summary>
  public class UpdateUserPasswordDateCommand : IUpdateUserPasswordDateCommand
  {
    #region Fields
    /// <summary>
    /// The update user password set date sql
    /// </summary>
    public static readonly string UPDATE_USER_PASSWORD_DATE_SQL =
      "UPDATE [User] Set PasswordSetDate = @passwordSetDate WHERE UserId=@userId";

    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;
    #endregion Fields
    #region Construction/Initilization

    /// <summary>
    /// Initializes a new instance of the UpdateUserPasswordDateCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public UpdateUserPasswordDateCommand(IDatabaseFactory databaseFactory)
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
    /// <param name="userId">User name to query the database.</param>
    /// <param name="passwordSetDate">password set date.</param>
    public void Execute(Guid userId, DateTime passwordSetDate)
    {
      // An empty id is rejected before any connection is opened.
      if (userId == Guid.Empty)
      {
        throw new ArgumentException("userId");
      }

      using (var dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        using (IDbTransaction dbTransaction = dbConnection.BeginTransaction())
        {
          IDbCommand dbCommand = dbConnection.CreateCommand();
          dbCommand.CommandType = CommandType.Text;
          dbCommand.CommandText = UPDATE_USER_PASSWORD_DATE_SQL;
          dbCommand.Parameters.Add(new SqlParameter("@userId", userId.ToString()));
          dbCommand.Parameters.Add(new SqlParameter("@passwordSetDate", passwordSetDate));

          // SqlClient needs commands on a connection with an open local transaction to be enlisted
          // in it; leaving this line out makes ExecuteNonQuery throw.
          dbCommand.Transaction = dbTransaction;
          dbCommand.ExecuteNonQuery();
          // Leaving the using without Commit rolls the update back.
          dbTransaction.Commit();
        }
      }
    }
    #endregion Public Methods
  }
}
