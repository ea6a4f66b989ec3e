namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
  using System;
  using System.Data.Linq;
  using System.Linq;

  using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
  using TalviVel.UI.Shared.DataAccess.Linq;

  /// <summary>
  /// Command class for saving custom command data
  /// </summary> 
  public class SaveCustomCommandCommand : ISaveCustomCommandCommand
  {
    #region Fields

    /// <summary>
    /// The database factory for use in querying the database.
    /// </summary>
    private readonly IDatabaseFactory databaseFactory;

    #endregion Fields

    #region Construction/Initilization

    /// <summary>
    /// Initializes a new instance of the SaveCustomCommandCommand class.
    /// </summary>
    /// <param name="databaseFactory">
    /// The database Factory to be used when querying the database.
    /// </param>
    public SaveCustomCommandCommand(IDatabaseFactory databaseFactory)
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
    /// Execute method so that class can be used as a command
    /// </summary> 
    /// <param name="commandDto">Dto of state to save to database.
    /// </param>
    public void Execute(CustomCommandDto commandDto)
    {
      // save this once so that all modified records get a consistent time.
      var saveTime = DateTime.UtcNow;

      // One data context covers the lookup, the inserts and the deletes, so SubmitChanges applies
      // them all together.
      using (IDataContextAccess dbContext = this.databaseFactory.GetDataContext())
      {
        var customCommandTable = dbContext.GetTableForModification<CustomCommand>();
        var customCommandScheduleTable = dbContext.GetTableForModification<CustomCommandSchedule>();

        // Load options must be set before the first query on this context; they make the schedules
        // come back with the command instead of being fetched lazily.
        DataLoadOptions dataLoadOptions = new DataLoadOptions();
        dataLoadOptions.LoadWith<CustomCommand>(c => c.CustomCommandSchedules);
        dbContext.DataContext.LoadOptions = dataLoadOptions;

        // The lookup matches on both agent and command id, so an id that belongs to another agent
        // counts as not found.
        var command = (from ccs in dbContext.GetTable<CustomCommand>()
                where ccs.AgentId == commandDto.AgentId && ccs.CustomCommandId == commandDto.CommandId
                select ccs).SingleOrDefault();
        
        // No match with a non-empty id means the caller named a command that is absent for this
        // agent; only Guid.Empty asks for a new command.
        if (command == null)
        {
          // new command
          if (commandDto.CommandId != Guid.Empty)
          {
            throw new DataAccessException(DataAccessException.ReasonType.CustomCommandDoesNotExist);
          }

          // The new id is written back into the DTO so the caller can learn which command was
          // created.
          Guid customCommandId = Guid.NewGuid();
          commandDto.CommandId = customCommandId;
          command = new CustomCommand();
          command.CustomCommandId = customCommandId;
          command.AgentId = commandDto.AgentId;

          UpdateLinqCustomCommandFromDto(commandDto, command, saveTime);
          // A fresh set is attached so the schedules added below are inserted together with their
          // parent.
          command.CustomCommandSchedules = new EntitySet<CustomCommandSchedule>();
          commandDto.Schedules.ForEach(sdto =>
          {
            var schedule = new CustomCommandSchedule()
            {
              CustomCommandId = command.CustomCommandId
            };
            UpdateLinqCustomCommandScheduleEntryFromDto(sdto, schedule);
            command.CustomCommandSchedules.Add(schedule);
          });

          customCommandTable.InsertOnSubmit(command);
        }
        else
        {
          // update existing command
          UpdateLinqCustomCommandFromDto(commandDto, command, saveTime);
          // Schedules are replaced rather than matched: every old row is deleted and each DTO
          // entry is added as a new row, so an empty Schedules list leaves the command with no
          // schedules.
          customCommandScheduleTable.DeleteAllOnSubmit(command.CustomCommandSchedules);
          commandDto.Schedules.ForEach(sdto =>
          {
            var schedule = new CustomCommandSchedule()
            {
              CustomCommandId = command.CustomCommandId
            };
            UpdateLinqCustomCommandScheduleEntryFromDto(sdto, schedule);
            command.CustomCommandSchedules.Add(schedule);
          });
        }

        // Nothing reaches the database before this call; an exception here leaves no partial save
        // behind.
        dbContext.DataContext.SubmitChanges();
      }
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Copy properties from a CustomCommandScheduleEntryDto to a CustomCommandSchedule 
    /// </summary>
    /// <param name="from">The source DTO</param>
    /// <param name="to">The destination Linq class</param>
    private static void UpdateLinqCustomCommandScheduleEntryFromDto(CustomCommandScheduleEntryDto from, CustomCommandSchedule to)
    {
      to.CycleDays = from.CycleDays;
      to.CycleType = from.CycleType;
      to.Hour = from.Hour;
      to.IsEnabled = from.IsEnabled;
      to.LastDayOfMonth = from.LastDayOfMonth;
      to.Minute = from.Minute;
      to.Priority = from.Priority;     
    }

    /// <summary>
    /// Copy properties from a CustomCommandDto to a CustomCommand 
    /// </summary>
    /// <param name="from">The source DTO</param>
    /// <param name="to">The destination Linq class</param>
    /// <param name="saveTime">The current UTC time</param>
    private static void UpdateLinqCustomCommandFromDto(CustomCommandDto from, CustomCommand to, DateTime saveTime)
    {
      to.FileToExecute = from.FileToExecute;
      to.Signature = from.Signature;
      // Every save stamps the same UTC time taken once at the start of Execute.
      to.LastCacheUpdate = saveTime;
    }
    #endregion Private Methods
  }
}
