/*
 * Declares a command that takes a user id as a Guid and a DateTime, and returns nothing.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IUpdateUserPasswordDateCommand
    {
        void Execute(Guid userId, DateTime passwordSetDate);
    }
}
