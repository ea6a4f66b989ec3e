using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public interface IGetChildJobIdForVMCommand
    {
        Guid AgentId { get; set; }
        Guid VMId { get; set; }
        Guid BackupPlanId { get; set; }
        string Execute();
    }
}
