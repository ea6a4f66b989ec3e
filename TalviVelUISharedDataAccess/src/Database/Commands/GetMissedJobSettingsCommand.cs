using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The site's job settings, as name and value pairs.
    /// </summary>
    public class GetMissedJobSettingsCommand : IGetMissedJobSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetMissedJobSettingsCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public IEnumerable<KeyValuePair<string, string>> Execute()
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<Setting>().ToList().Select(s => new KeyValuePair<string, string>(s.SettingName, s.SettingValue)).ToList();
            }
        }
    }
}
