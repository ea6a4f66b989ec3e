/*
 * Carries an agent's backup verification settings. Enabled is nullable, so an unset value stays
 * distinct from false.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentBackupVerifySettingsDto
    {
        public bool? Enabled { get; set; }

        public string HostForBackupVerification { get; set; }

        public string DataStoreForBackupVerification { get; set; }

        public DateTime CreatedOn { get; set; }
    }
}
