/*
 * Returns the vault short names for a set of companies. It runs the LoadVaultShortNames stored
 * procedure with all company ids in one @companyIdList parameter built by ConvertGuidsToDataTable.
 * It then collects the VaultShortName column of every returned row in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalviVel.UI.Shared.DataAccess.Database.Commands.CommandExtensionMethods;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
  public class LoadVaultShortNameListCommand : ILoadVaultShortNameListCommand
  {
    private IDatabaseFactory databaseFactory;

    public LoadVaultShortNameListCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public List<string> Execute(List<Guid> companyIds)
    {
      using (var dbConnection = databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        // The command runs on this connection with no transaction and is released along with the
        // connection when the using block ends.
        var command = dbConnection.CreateCommand();

        command.CommandType = CommandType.StoredProcedure;
        command.CommandText = "LoadVaultShortNames";

        var companyIdParam = companyIds.ConvertGuidsToDataTable("@companyIdList");
        command.Parameters.Add(companyIdParam);

        var sqlDataReader = command.ExecuteReader();
        var list = new List<string>();
        while (sqlDataReader.Read())
        {
          list.Add(SqlHelper.GetString(sqlDataReader, "VaultShortName"));
        }
        // The list is returned from inside the using block. Every row has been read by then, so
        // disposing the connection afterwards loses nothing.
        return list;
      }
    }
  }
}
