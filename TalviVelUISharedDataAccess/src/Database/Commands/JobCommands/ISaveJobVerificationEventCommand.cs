using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public interface ISaveJobVerificationEventCommand
    {
        void Execute(JobVerificationEventDto jobVerificationEventDto);
    }
}
