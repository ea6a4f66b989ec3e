namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;

  using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

  /// <summary>
  /// Command for loading Agent Status For Companies.
  /// </summary>
  public class LoadAgentStatusForCompaniesCommand : ILoadAgentStatusForCompaniesCommand
  {
    #region Fields
    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private IDatabaseFactory databaseFactory;
    #endregion Fields

    #region Construction/Initilization
    /// <summary>
    /// Initializes a new instance of the LoadAgentStatusForCompaniesCommand class.
    /// </summary> 
    /// <param name="databaseFactory">
    /// The database factory to be used when querying the database.
    /// </param>
    public LoadAgentStatusForCompaniesCommand(IDatabaseFactory databaseFactory)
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
    /// <param name="lastUpdatedOn">time at which the cache was last updated</param>
    /// <returns>A populated Load total agent status for companies DataTransferObject</returns>
    public List<AgentStatusForCompanyDto> Execute(out DateTime lastUpdatedOn)
    {
      var list = new List<AgentStatusForCompanyDto>();

      using (IDbConnection dbConnection = this.databaseFactory.GetDbConnection())
      {
        dbConnection.Open();
        IDbCommand dbCommand = dbConnection.CreateCommand();

        dbCommand.CommandType = CommandType.StoredProcedure;
        dbCommand.CommandText = "LoadAgentStatusForCompanies";

        // The procedure reports when its cached summary was last refreshed through this output
        // parameter.
        var lastUpdatedOnParameter = new SqlParameter("@LastUpdatedOn", System.Data.SqlDbType.DateTime)
        {
          Direction = System.Data.ParameterDirection.Output
        };

        dbCommand.Parameters.Add(lastUpdatedOnParameter);

        using (IDataReader dataReader = dbCommand.ExecuteReader())
        {
          while (dataReader.Read())
          {
            var agentStatusForCompanyDto = new AgentStatusForCompanyDto(dataReader);
            list.Add(agentStatusForCompanyDto);
          }
        }

        // populate the output for last updated on time.
        lastUpdatedOn = DateTime.MinValue;

        // Output parameters are filled only after the reader is closed, so this must run after the
        // reading loop. A DBNull becomes an empty string, fails to parse, and gives
        // DateTime.MinValue.
        if (!DateTime.TryParse(Convert.ToString(lastUpdatedOnParameter.Value), out lastUpdatedOn))
        {
          lastUpdatedOn = DateTime.MinValue;
        }        
      }

      return list;
    }
    #endregion Public Methods
  }
}
