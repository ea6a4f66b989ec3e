using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The schema version kept as "major.minor.patch" in the "DatabaseVersion" setting; null when
    /// the setting is missing.
    /// </summary>
    public class LoadDatabaseVersionCommand : ILoadDatabaseVersionCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadDatabaseVersionCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public DatabaseVersionDto Execute()
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var version = dataContext.GetTable<Setting>().Where(s => s.SettingName == "DatabaseVersion").Select(s => s.SettingValue).SingleOrDefault();
                if (version == null)
                {
                    return null;
                }

                var parts = version.Split('.').Select(uint.Parse).ToArray();
                return new DatabaseVersionDto(parts[0], parts[1], parts[2]);
            }
        }
    }
}
