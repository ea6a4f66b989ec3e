using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
    public interface ILoadSupportedCulturesCommand
    {
        IEnumerable<CultureDto> Execute();
    }
}
