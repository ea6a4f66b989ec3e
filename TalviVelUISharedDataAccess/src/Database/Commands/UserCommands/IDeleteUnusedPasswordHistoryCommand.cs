using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IDeleteUnusedPasswordHistoryCommand
    {
        void Execute(Guid companyId, int maxPasswordsInHistory);
    }
}
