/*
 * Builds an agent view model from an AgentInfoDto, adding upgrade flags and vault registration
 * data on top of what the base class reads from the same DTO. The constructor works out whether an
 * ad hoc upgrade may start. ToDtoObject goes the other way: it lets the base fill a new DTO, then
 * copies back only the three upgrade flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Utility;


namespace TalviVel.UI.Shared.Business.Agents
{
    [Serializable]
    public class AgentInfo : BasicAgentInfo
    {
        #region Constructors & Destructor

        public AgentInfo(AgentInfoDto dto)
            : base(dto)
        {
            IsAutoUpgradeEnabled = dto.IsAutoUpgradeEnabled;
            IsUpgradePending = dto.IsUpgradePending;
            IsUpgradeAvailable = dto.IsUpgradeAvailable;
            // True only if the agent can auto-upgrade, the inherited UpgradeStatus is neither
            // Upgrading nor PendingReboot, and either an upgrade event came after the last ad hoc
            // request or that request is at least 48 hours old. For example, a request 30 hours
            // ago with no later event gives false.
            CanStartAdHocAutoUpgrade = dto.CanAutoUpgrade && (dto.LastAdHocUpgradeTime < dto.LastUpgradeEventTime || dto.LastAdHocUpgradeTime <= DateTimeOffset.UtcNow.AddHours(-AdHocUpgradeResetTimeInHours)) && UpgradeStatus != AgentUpgradeStatus.Upgrading && UpgradeStatus != AgentUpgradeStatus.PendingReboot;

            if (dto.VaultRegistrationVaultTypes != null)
            {
                // A null list stays null; each string is parsed with Unknown as the fallback
                // value.
                VaultRegistrationVaultTypes = dto.VaultRegistrationVaultTypes.Select(r => EnumParser.Parse(r, VaultProfileVaultType.Unknown)).ToList();
            }

            VaultRegistrationCount = dto.VaultRegistrationCount;
        }
        #endregion Constructors & Destructor
        
        #region Properties

        public bool CanStartAdHocAutoUpgrade { get; internal set; }

        public bool? IsAutoUpgradeEnabled { get; set; }

        public bool IsUpgradePending { get; set; }

        public bool IsUpgradeAvailable { get; set; }
        #endregion Properties

        #region Public Methods
        public List<VaultProfileVaultType> VaultRegistrationVaultTypes { get; set; }

        public int VaultRegistrationCount { get; set; }

        /// <summary>
        /// Method to Return of Object of AgentInfoDto
        /// </summary>
        /// <returns></returns>
        public AgentInfoDto ToDtoObject()
        {
            AgentInfoDto dtoObj = new AgentInfoDto();
            ToDtoObject(dtoObj);
            dtoObj.IsAutoUpgradeEnabled = IsAutoUpgradeEnabled;
            dtoObj.IsUpgradePending = IsUpgradePending;
            dtoObj.IsUpgradeAvailable = IsUpgradeAvailable;
            return dtoObj;
        }
        #endregion Public Methods

        private const int AdHocUpgradeResetTimeInHours = 48;
    }

}
