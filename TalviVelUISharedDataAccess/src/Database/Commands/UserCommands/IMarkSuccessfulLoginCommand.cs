/*
 * Declares a command that takes a user id as a string and returns nothing.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    public interface IMarkSuccessfulLoginCommand
    {
        void Execute(string userId);
    }
}
