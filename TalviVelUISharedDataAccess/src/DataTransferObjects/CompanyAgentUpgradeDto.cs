/*
 * Copies the six upgrade-assignment values of a company's CompanyAgentUpgrade record into a
 * detached object, or starts empty for callers to fill.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;

    using TalviVel.UI.Shared.DataAccess.Linq;

    public class CompanyAgentUpgradeDto
    {
        public Guid CompanyId { get; set; }

        public Guid AgentUpgradeId { get; set; }

        public string OperatingSystem { get; set; }

        public string Architecture { get; set; }

        public string AgentKitType { get; set; }

        public string UpgradeType { get; set; }
        
        public CompanyAgentUpgradeDto()
        {
        }

        /// <summary>
        /// A field-for-field copy with no null check, so passing null throws NullReferenceException
        /// at the first read.
        /// </summary>
        public CompanyAgentUpgradeDto(CompanyAgentUpgrade companyAgentUpgrade)
        {
            this.CompanyId = companyAgentUpgrade.CompanyId;
            this.AgentUpgradeId = companyAgentUpgrade.AgentUpgradeId;
            this.OperatingSystem = companyAgentUpgrade.OperatingSystem;
            this.Architecture = companyAgentUpgrade.Architecture;
            this.AgentKitType = companyAgentUpgrade.AgentKitType;
            this.UpgradeType = companyAgentUpgrade.UpgradeType;
        }
    }
}
