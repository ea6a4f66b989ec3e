namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Data;

  /// <summary>
  /// Command for resetting a locked user.
  /// </summary>
  public class ResetLockedUserCommand
  {
    #region Fields
    /// <summary>
    /// The database Factory for use in querying the database
    /// </summary>
    private readonly IUserManagementDatabase userManagementDatabase;
    #endregion Fields

    #region Construction/Initilization

    /// <summary>
    /// Initializes a new instance of the ResetLockedUserCommand class.
    /// </summary> 
    /// <param name="userManagementDatabase">
    /// The UserManagement Database to be used when querying the database.
    /// </param>
    public ResetLockedUserCommand(IUserManagementDatabase userManagementDatabase)
    {
      if (userManagementDatabase == null)
      {
        throw new ArgumentNullException("userManagementDatabase");
      }

      this.userManagementDatabase = userManagementDatabase;
    }
    #endregion Construction/Initilization

    #region Public Methods
    /// <summary>
    /// Execute method so that class can be used as a command.
    /// </summary>
    /// <param name="userId">userId that wants to log-in.</param>
    public void Execute(Guid userId)
    {
      using (var dbConnection = this.userManagementDatabase.GetDbConnection())
      {
        dbConnection.Open();
        using (var dbCommand = dbConnection.CreateCommand())
        {
          IDbDataParameter userIdGuidParameter = dbCommand.CreateParameter();
          userIdGuidParameter.DbType = DbType.Guid;
          userIdGuidParameter.ParameterName = "@UserID";
          // 38 is the length of a GUID in its braced text form.
          userIdGuidParameter.Size = 38;
          userIdGuidParameter.Value = userId;

          dbCommand.Connection = dbConnection;
          // The stored procedure decides what is reset for this user; nothing is returned.
          dbCommand.CommandText = "ResetLockedUser";
          dbCommand.CommandType = CommandType.StoredProcedure;

          dbCommand.Parameters.Add(userIdGuidParameter);

          dbCommand.ExecuteNonQuery();
        }
      }
    }
    #endregion Public Methods
  }
}
