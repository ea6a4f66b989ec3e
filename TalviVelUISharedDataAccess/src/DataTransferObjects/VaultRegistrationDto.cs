using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    /// <summary>
    /// A stored vault registration of an agent. Addresses and ports are kept as comma-separated
    /// text, as SaveVaultRegistrationCommand writes them.
    /// </summary>
    public class VaultRegistrationDto
    {
        public int VaultRegistrationId { get; set; }
        public int AgentSurrogateId { get; set; }
        public Guid AgentId { get; set; }
        public Guid VaultComputerId { get; set; }
        public Guid VaultId { get; set; }
        public string AccountName { get; set; }
        public string ComputerName { get; set; }
        public string VaultName { get; set; }
        public string VaultAddresses { get; set; }
        public string UserName { get; set; }
        public short RetryDelay { get; set; }
        public int RetryPeriod { get; set; }
        public string Ports { get; set; }
        public int BufferSize { get; set; }
        public bool EncryptionEnabled { get; set; }
        public string Signature { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime LastUpdatedOn { get; set; }
        public bool ForceExpiry { get; set; }
        public Guid? VaultProfileId { get; set; }
        public string VaultType { get; set; }

        /// <summary>
        /// The registration as the agent sends it; the password is not stored, so it stays empty.
        /// </summary>
        public VaultSettings ToSoapObject()
        {
            return new VaultSettings
            {
                vaultGuid = this.VaultId.ToString(),
                vaultComputerId = this.VaultComputerId.ToString(),
                serverName = this.VaultName,
                networkAddresses = string.IsNullOrEmpty(this.VaultAddresses) ? new string[0] : this.VaultAddresses.Split(','),
                ports = string.IsNullOrEmpty(this.Ports) ? new int[0] : this.Ports.Split(',').Select(int.Parse).ToArray(),
                account = this.AccountName,
                username = this.UserName,
                computerName = this.ComputerName,
                encryptionEnabled = this.EncryptionEnabled,
                tcpBufferSize = this.BufferSize,
                retryDelay = this.RetryDelay,
                retryPeriod = this.RetryPeriod,
                signature = this.Signature
            };
        }
    }
}
