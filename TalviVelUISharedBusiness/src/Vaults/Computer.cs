using System;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using JobInfo = TalviVel.UI.Shared.Business.Jobs.JobInfo;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// A computer that backs up to a vault, seen through an agent registered to the same vault,
    /// so that its jobs can be listed and downloaded for a restore.
    /// </summary>
    [Serializable]
    public class Computer : BusinessObject
    {
        private readonly IAgentInternal agent;
        private readonly Guid computerId;
        private readonly string hostName;
        private readonly string ipAddress;
        private readonly string domain;
        private readonly bool bypassSatellite;
        private readonly uint customerLocationId;

        internal Computer(VaultComputer vaultComputer, VaultReference vaultReference, IAgentInternal agent)
            : this(vaultReference.VaultComputerId, new Guid(vaultComputer.computerId), vaultComputer.hostName, vaultComputer.ipAddress,
                   vaultComputer.domain, vaultComputer.bypassSatellite, vaultComputer.customerLocationId, agent)
        {
        }

        internal Computer(Guid vaultComputerId, Guid computerId, string hostName, string ipAddress, string domain,
                          bool bypassSatellite, uint customerLocationId, IAgentInternal agent)
        {
            this.VaultReference = new VaultReference(vaultComputerId);
            this.computerId = computerId;
            this.hostName = hostName;
            this.ipAddress = ipAddress;
            this.domain = domain;
            this.bypassSatellite = bypassSatellite;
            this.customerLocationId = customerLocationId;
            this.agent = agent;
        }

        /// <summary>
        /// The vault the computer backs up to.
        /// </summary>
        public VaultReference VaultReference { get; private set; }

        /// <summary>
        /// The computer's host name, as the vault holds it.
        /// </summary>
        public string HostName
        {
            get { return this.hostName; }
        }

        public ReadOnlyCollection<JobInfo> LoadJobInfoListFromVault()
        {
            return this.agent.LoadJobInfoListForComputerFromVault(this);
        }

        /// <summary>
        /// Copies the job's definition from the vault to the agent.
        /// </summary>
        public void DownloadJobFromVault(JobInfo jobInfo)
        {
            this.agent.DownloadJobForComputerFromVault(this, jobInfo.Name, jobInfo.JobReference.JobId);
        }

        internal VaultComputer ToSoapObject()
        {
            return new VaultComputer
            {
                computerId = this.computerId.ToString(),
                hostName = this.hostName,
                ipAddress = this.ipAddress,
                domain = this.domain,
                bypassSatellite = this.bypassSatellite,
                customerLocationId = this.customerLocationId
            };
        }
    }
}
