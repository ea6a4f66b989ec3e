/*
 * Serializable record pairing a job's id and name with a computer id.
 */
using System;

namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    [Serializable]
    public class VaultTaskInfo : BusinessObject
    {
        public String JobId { get; set; }
        public String JobName { get; set; }
        public String ComputerId { get; set; }
    }
}
