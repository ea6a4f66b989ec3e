namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ISaveCustomCommandCommand
    {
        void Execute(CustomCommandDto commandDto);
    }
}
