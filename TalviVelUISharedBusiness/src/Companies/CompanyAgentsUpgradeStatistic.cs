/*
 * Plain settable holder for one site's agent upgrade figures: the eligible count, nullable
 * upgraded and error counts, the upgrade type and a child-site flag.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Companies
{
    public class CompanyAgentsUpgradeStatistic
    {
        public string SiteId { get; set; }
        public string SiteName { get; set; }
        public int AgentsEligible { get; set; }
        public int? AgentsUpgraded { get; set; }
        public int? AgentsWithErrorsCount { get; set; }
        public CompanyUpgradeType UpgradeType { get; set; }
        public bool HasChildSites { get; set; }
    }
}
