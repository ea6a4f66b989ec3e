namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Collections.Generic;
  using System.Data;

  using TalviVel.UI.Shared.DataAccess.Helpers;

  /// <summary>
  /// Command for Loading Role Permissions.
  /// </summary>
  public class LoadRolePermissionsCommand : ILoadRolePermissionsCommand
  {
    #region Fields
    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;

    /// <summary>
    /// Load role and permissions from db
    /// </summary>
    internal const string LOAD_ROLE_PERMISSIONS = @"
             SELECT [r].[Description], [p].[PermissionKey] FROM [Role] AS r 
             INNER JOIN [RolePermission2] AS rp ON [r].[Roleid] = [rp].[Roleid] 
             INNER JOIN [Permission2] AS p ON [rp].[Permissionid] = [p].[Permissionid]";

    #endregion Fields
    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the LoadRolePermissionsCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public LoadRolePermissionsCommand(IDatabaseFactory databaseFactory)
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
    /// <returns> role permissions</returns>
    public Dictionary<string, List<string>> Execute()
    {
      using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();

        IDbCommand dbCommand = dbConnection.CreateCommand();

        dbCommand.CommandText = LOAD_ROLE_PERMISSIONS;
        dbCommand.CommandType = CommandType.Text;

        // Rows are grouped by role description, so each role maps to all its permission keys in
        // row order.
        IDataReader reader = dbCommand.ExecuteReader();
        var dictionary = new Dictionary<string, List<string>>();

        while (reader.Read())
        {
          var roleDescription = SqlHelper.GetString(reader, "Description");
          var rolePermission = SqlHelper.GetString(reader, "PermissionKey");
          // A role with no permissions gives no row from the inner joins and so never appears as a
          // key.
          if (dictionary.ContainsKey(roleDescription))
          {
            dictionary[roleDescription].Add(rolePermission);
          }
          else
          {
            dictionary.Add(roleDescription, new List<string> { rolePermission });
          }
        }

        return dictionary;
      }
    }
    #endregion Public Methods
  }
}
