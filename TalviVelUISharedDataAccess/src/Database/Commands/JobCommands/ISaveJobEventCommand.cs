using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public interface ISaveJobEventCommand
    {
        void Execute(JobEventDto jobEventDto);
    }
}
