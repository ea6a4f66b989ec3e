/*
 * Holds one company's agent upgrade choice and converts it to its DTO, turning the kit type and
 * upgrade type enums into their names.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class CompanyAgentUpgrade
    {
        public Guid CompanyId { get; set; }
        public Guid AgentUpgradeId { get; set; }
        public string OperatingSystem { get; set; }
        public string Architecture { get; set; }
        public AgentKitType AgentKitType { get; set; }
        public CompanyUpgradeType UpgradeType { get; set; }


    }

    public static class CompanyAgentUpgradeExtensions
    {
        /// <summary>
        /// Calling it on a null upgrade throws NullReferenceException; an enum value with no named
        /// member is written as its number.
        /// </summary>
        public static CompanyAgentUpgradeDto ToDto(this CompanyAgentUpgrade upgrade)
        {
            return new CompanyAgentUpgradeDto()
            {
                AgentUpgradeId =  upgrade.AgentUpgradeId,
                CompanyId =  upgrade.CompanyId,
                Architecture = upgrade.Architecture,
                OperatingSystem = upgrade.OperatingSystem,
                AgentKitType = upgrade.AgentKitType.ToString(),
                UpgradeType = upgrade.UpgradeType.ToString(),
            };
        }
    }
}
