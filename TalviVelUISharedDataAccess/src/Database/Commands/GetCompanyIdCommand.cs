using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Finds the company that holds a vault short name, with the short names LoadVaultShortNames
    /// gives per company; null when no company holds it.
    /// </summary>
    public class GetCompanyIdCommand : IGetCompanyIdCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetCompanyIdCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public Guid? Execute(string shortName)
        {
            List<Guid> companyIds;
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                companyIds = dataContextAccess.GetTable<Company>().Select(c => c.CompanyID).ToList();
            }

            var loadShortNames = new LoadVaultShortNameListCommand(this.databaseFactory);
            if (!companyIds.Any() || !loadShortNames.Execute(companyIds).Contains(shortName, StringComparer.OrdinalIgnoreCase))
            {
                return null;
            }

            return companyIds.First(id => loadShortNames.Execute(new List<Guid> { id }).Contains(shortName, StringComparer.OrdinalIgnoreCase));
        }
    }
}
