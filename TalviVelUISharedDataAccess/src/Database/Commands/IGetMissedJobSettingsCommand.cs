using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IGetMissedJobSettingsCommand
    {
        IEnumerable<KeyValuePair<string, string>> Execute();
    }
}
