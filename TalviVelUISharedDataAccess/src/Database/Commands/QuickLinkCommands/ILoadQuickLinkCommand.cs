using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
    public interface ILoadQuickLinkCommand
    {
        QuickLinkDto Execute(int quickLinkId);
    }
}
