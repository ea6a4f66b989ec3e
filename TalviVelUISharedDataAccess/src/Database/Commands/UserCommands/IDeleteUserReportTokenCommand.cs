namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    using System;

    public interface IDeleteUserReportTokenCommand
    {
        Guid Execute(Guid userId, Guid token);
    }
}
