/*
 * Extends BasicAgentInfoDto with auto-upgrade state and vault registration details.
 * IsAutoUpgradeEnabled is nullable so that unknown stays distinct from off.
 * VaultRegistrationVaultTypes stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentInfoDto : BasicAgentInfoDto
    {
        public bool? IsAutoUpgradeEnabled { get; set; }

        public bool IsUpgradePending { get; set; }

        public bool IsUpgradeAvailable { get; set; }

        public DateTimeOffset LastUpgradeEventTime { get; set; }

        public DateTimeOffset LastAdHocUpgradeTime { get; set; }

        public List<string> VaultRegistrationVaultTypes { get; set; }

        public int VaultRegistrationCount { get; set; }
    }
}
