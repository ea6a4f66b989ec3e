/*
 * Carries an agent's id, the time of its last cache update (nullable), a forced-expiry flag and a
 * signature string.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentRefreshDataDto
    {
        public Guid AgentId { get; set; }
        public DateTime? LastCacheUpdate { get; set; }
        public bool ForceExpiry { get; set; }
        public string Signature { get; set; }
    }
}
