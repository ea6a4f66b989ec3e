using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetCompanyIdCommand
    {
        Guid? Execute(string shortName);
    }
}
