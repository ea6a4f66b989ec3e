namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    using System;

    public interface IGetUserReportTokenCommand
    {
        Guid Execute(Guid userId, int scheduleId, string reportType, bool createTokenIfNotPresent);
    }
}
