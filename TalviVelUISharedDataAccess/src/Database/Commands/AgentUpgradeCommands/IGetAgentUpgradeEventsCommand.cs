using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    public interface IGetAgentUpgradeEventsCommand
    {
        IEnumerable<Guid> CompanyIds { get; set; }
        DateTimeOffset AfterDate { get; set; }
        IList<AgentUpgradeEventDto> Execute();
    }
}
