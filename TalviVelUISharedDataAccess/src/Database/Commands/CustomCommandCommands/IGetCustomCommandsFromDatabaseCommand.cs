using System.Collections.ObjectModel;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public interface IGetCustomCommandsFromDatabaseCommand
    {
        ReadOnlyCollection<CustomCommandDto> Execute(System.Guid agentId);
    }
}
