namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System.Data;

  /// <summary>
  /// Helper methods for using Temp Authentication Tokens
  /// </summary>
  public static class TempAuthTokenHelper
  {
    /// <summary>
    /// Deletes old tokens. This method is separated out to use it in Create and Pop and other db commands that may need to delete out-dated tokens.
    /// </summary>
    /// <param name="dbConnection">A database connection</param>
    public static void DeleteOldTokens(IDbConnection dbConnection)
    {
      IDbCommand dbCommand = dbConnection.CreateCommand();
      dbCommand.CommandType = CommandType.Text;
      // A row goes once CreatedOn plus its own LifeTimeInSeconds is earlier than the current UTC
      // time.
      dbCommand.CommandText = "DELETE FROM [UserTempToken] WHERE [CreatedOn] < DATEADD(SECOND, -[LifeTimeInSeconds], GETUTCDATE())";

      dbCommand.ExecuteNonQuery();
    }
  }
}
