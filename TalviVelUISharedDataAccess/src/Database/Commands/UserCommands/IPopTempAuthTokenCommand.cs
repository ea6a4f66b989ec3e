/*
 * Declares a command that takes a user name and a token Guid, and whose Execute returns a Guid.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IPopTempAuthTokenCommand
    {
        Guid Execute(string userName, Guid token);
    }
}
