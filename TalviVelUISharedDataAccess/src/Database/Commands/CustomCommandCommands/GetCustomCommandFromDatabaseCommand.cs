namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
  using System;
  using System.Linq;

  using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
  using TalviVel.UI.Shared.DataAccess.Linq;

  using System.Data.Linq;

  /// <summary>
  /// Get custom commands Command
  /// </summary>
  internal class GetCustomCommandFromDatabaseCommand : IGetCustomCommandFromDatabaseCommand
  {
    #region Fields

    /// <summary>
    /// The database Factory for use in querying the database
    /// </summary>
    private IDatabaseFactory databaseFactory;

    #endregion Fields

    #region Construction/Initilization

    /// <summary>
    /// Initializes a new instance of the GetCustomCommandFromDatabaseCommand class.
    /// </summary>
    /// <param name="databaseFactory">
    /// The database Factory to be used when querying the database.
    /// </param>
    public GetCustomCommandFromDatabaseCommand(IDatabaseFactory databaseFactory)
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
    /// Execute method so that class can be used as a command.
    /// </summary>
    /// <param name="agentId">The ID of the agent.</param>
    /// <param name="commandId">The ID of the custom command.</param>
    /// <returns>Custom command object if the custom command exists, otherwise null.</returns>
    public CustomCommandDto Execute(Guid agentId, Guid commandId)
    {
      CustomCommandDto customCommand = null;

      // Schedules are loaded eagerly because they are read after the query, and this options
      // object must be assigned before the first query on the context.
      DataLoadOptions dataLoadOptions = new DataLoadOptions();
      dataLoadOptions.LoadWith<CustomCommand>(c => c.CustomCommandSchedules);

      using (IDataContextAccess dbContext = this.databaseFactory.GetDataContext())
      {
        dbContext.DataContext.LoadOptions = dataLoadOptions;
        // Both agent and command id must match, so a command owned by another agent is treated as
        // missing.
        CustomCommand ccLinq = (from ccs in dbContext.GetTable<CustomCommand>()
                                where ccs.AgentId == agentId && ccs.CustomCommandId == commandId
                                select ccs).SingleOrDefault();
        // A missing command throws rather than returning null.
        if (ccLinq == null)
        {
          throw new ArgumentException("commandId");
        }

        customCommand = new CustomCommandDto
        {
          AgentId = ccLinq.AgentId,
          CommandId = ccLinq.CustomCommandId,
          FileToExecute = ccLinq.FileToExecute,
          Signature = ccLinq.Signature,
          LastCacheUpdate = ccLinq.LastCacheUpdate
        };

        // The list is built before the context is disposed, since schedule entities cannot be
        // loaded once it is gone.
        customCommand.Schedules =
          ccLinq.CustomCommandSchedules.Select(se => new CustomCommandScheduleEntryDto(se)).ToList();
      }

      return customCommand;
    }
    #endregion Public Methods
  }
}
