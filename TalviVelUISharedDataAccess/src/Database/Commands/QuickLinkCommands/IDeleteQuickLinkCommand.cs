namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
    public interface IDeleteQuickLinkCommand
    {
        void Execute(int quickLinkId);
    }
}
