namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    using System.Collections.Generic;

    public interface ILoadRolePermissionsCommand
    {
        Dictionary<string, List<string>> Execute();
    }
}
