namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public interface IExpireCustomCommandCommand
    {
        void Execute(System.Guid customCommandId);
    }
}
