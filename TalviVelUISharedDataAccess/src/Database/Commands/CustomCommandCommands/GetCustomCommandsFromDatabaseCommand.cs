/*
 * Reads every custom command stored for one agent through a LINQ data context and returns them as
 * a read-only list of DTOs.
 */
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    internal class GetCustomCommandsFromDatabaseCommand : IGetCustomCommandsFromDatabaseCommand
    {
        private readonly IDatabaseFactory _databaseFactory;

        /// <summary>
        /// A null factory is rejected at construction.
        /// </summary>
        public GetCustomCommandsFromDatabaseCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            _databaseFactory = databaseFactory;
        }

        /// <summary>
        /// The returned collection wraps a list built before the data context is disposed, so it
        /// stays usable afterwards; an agent with no commands yields an empty collection.
        /// </summary>
        public ReadOnlyCollection<CustomCommandDto> Execute(System.Guid agentId)
        {
            // One data context serves the single query and is disposed when Execute returns.
            using (var dataContext = _databaseFactory.GetDataContext())
            {
                // ToList runs the database query first, so the DTO projection runs in memory on
                // the loaded rows; Schedules is always a new empty list, as no schedule rows are
                // read here.
                return new ReadOnlyCollection<CustomCommandDto>(dataContext.GetTable<DataAccess.Linq.CustomCommand>()
                                                                            .Where(ccs => ccs.AgentId == agentId)
                                                                            .ToList()
                                                                            .Select(customCommand =>
                                                                                        new CustomCommandDto
                                                                                        {
                                                                                            AgentId = customCommand.AgentId,
                                                                                            CommandId = customCommand.CustomCommandId,
                                                                                            FileToExecute = customCommand.FileToExecute,
                                                                                            Signature = customCommand.Signature,
                                                                                            Schedules = new System.Collections.Generic.List<CustomCommandScheduleEntryDto>()
                                                                                        })
                                                                                 .ToList());
            }
        }
    }
}
