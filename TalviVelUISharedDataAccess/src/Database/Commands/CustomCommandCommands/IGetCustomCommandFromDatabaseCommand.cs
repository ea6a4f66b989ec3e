namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    using System;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface IGetCustomCommandFromDatabaseCommand
    {
        CustomCommandDto Execute(Guid agentId, Guid commandId);
    }
}
