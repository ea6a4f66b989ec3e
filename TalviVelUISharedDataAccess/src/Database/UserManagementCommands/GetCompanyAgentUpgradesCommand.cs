/*
 * Returns the CompanyAgentUpgrade rows for one agent upgrade, keyed by company ID and wrapped in
 * DTOs. The filter runs in the query, and ToDictionary materialises the results before the data
 * context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.UserManagementCommands
{
    public class GetCompanyAgentUpgradesCommand
    {
        private readonly IUserManagementDatabase userManagementDb;

        #region Constructor
        internal GetCompanyAgentUpgradesCommand(IUserManagementDatabase userManagementDb)
        {
            if (userManagementDb == null)
            {
                throw new ArgumentNullException("userManagementDatabase");
            }
            this.userManagementDb = userManagementDb;
        }
        #endregion

        #region Methods
        internal Dictionary<Guid, CompanyAgentUpgradeDto> Execute(Guid agentUpgradeId)
        {
            using (var dataContextAccess = this.userManagementDb.GetDataContext())
            {
                // An upgrade with no rows gives an empty dictionary. Two rows for the same company
                // make ToDictionary throw ArgumentException, so each company may appear at most
                // once per upgrade.
                return dataContextAccess.GetTable<CompanyAgentUpgrade>()
                    .Where(cau => cau.AgentUpgradeId == agentUpgradeId)
                    .ToDictionary(cau => cau.CompanyId, cau => new CompanyAgentUpgradeDto(cau));
            }
        }
        #endregion
    }
}
