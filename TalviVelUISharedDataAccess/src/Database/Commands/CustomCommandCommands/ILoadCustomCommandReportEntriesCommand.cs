using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public interface ILoadCustomCommandReportEntriesCommand
    {
        IEnumerable<CustomCommandReportEntryDto> Execute(System.Guid companyId);
    }
}
