/*
 * Declares a command that takes no input and returns nothing, so it is run only for its side
 * effects.
 */
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IUpdateAgentStatusForCompaniesCommand
    {
        void Execute();
    }
}
