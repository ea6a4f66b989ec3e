using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IInsertIntoJobLogsUpdatedCommand
    {
        void Execute(JobLogStorageDto jobLogStorageDto);
    }
}
