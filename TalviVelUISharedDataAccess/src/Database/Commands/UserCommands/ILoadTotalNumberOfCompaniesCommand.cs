/*
 * Declares a command that takes no input and whose Execute returns one integer count.
 */
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface ILoadTotalNumberOfCompaniesCommand
    {
        int Execute();
    }
}
