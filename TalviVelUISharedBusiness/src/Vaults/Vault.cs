using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// A vault registration of an agent, wrapping the agent's vault settings so that fields not
    /// surfaced here survive a round trip.
    /// </summary>
    [Serializable]
    public class Vault : BusinessObject
    {
        #region Constants

        public static readonly int RETRY_PERIOD_MINIMUM_IN_MINUTES = 1;
        public static readonly int RETRY_PERIOD_MAXIMUM_IN_MINUTES = 1440;
        private const int DefaultRetryPeriodInMinutes = 60;

        public static readonly int RETRY_DELAY_MINIMUM_IN_SECONDS = 1;
        public static readonly int RETRY_DELAY_MAXIMUM_IN_SECONDS = 300;
        private const int DefaultRetryDelayInSeconds = 30;

        #endregion

        #region Fields

        private VaultSettings soapObject;
        private IAgentInternal agent;
        private VaultReference vaultReference;
        private int retryPeriodInMinutes;
        private int retryDelayInSeconds;

        #endregion

        #region Constructors

        internal Vault(VaultSettings vaultSettings, IAgentInternal agent)
        {
            if (vaultSettings == null)
            {
                throw new ArgumentNullException("vaultSettings");
            }

            this.soapObject = vaultSettings;
            this.agent = agent;
            // A registration the agent has not completed yet has no vault computer id.
            if (!string.IsNullOrEmpty(vaultSettings.vaultComputerId))
            {
                this.vaultReference = new VaultReference(new Guid(vaultSettings.vaultComputerId));
            }

            this.retryPeriodInMinutes = vaultSettings.retryPeriod;
            this.retryDelayInSeconds = vaultSettings.retryDelay;
        }

        internal Vault(IAgentInternal agent, bool isNew)
        {
            this.soapObject = new VaultSettings();
            this.agent = agent;
            this.SetDefaultValues(isNew);
        }

        internal Vault(Vault other)
        {
            this.soapObject = Cloner.Clone(other.soapObject);
            this.agent = other.agent;
            this.vaultReference = other.vaultReference;
            this.retryPeriodInMinutes = other.retryPeriodInMinutes;
            this.retryDelayInSeconds = other.retryDelayInSeconds;
            this.ReRegister = other.ReRegister;
            this.ReRegisterAsComputer = other.ReRegisterAsComputer;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Null until the agent has registered the vault.
        /// </summary>
        public VaultReference VaultReference
        {
            get { return this.vaultReference; }
            set
            {
                this.vaultReference = value;
                this.NotifyPropertyChanged("VaultReference");
            }
        }

        public string VaultName
        {
            get { return this.soapObject.serverName; }
        }

        public string Account
        {
            get { return this.soapObject.account; }
        }

        public string UserName
        {
            get { return this.soapObject.username; }
        }

        /// <summary>
        /// The name the agent's computer is registered under in the vault.
        /// </summary>
        public string AgentHostName
        {
            get { return this.soapObject.computerName; }
        }

        public ReadOnlyCollection<HostAddress> NetworkAddressCollection
        {
            get
            {
                return new ReadOnlyCollection<HostAddress>(
                    (this.soapObject.networkAddresses ?? new string[0]).Select(address => new HostAddress(address)).ToList());
            }
        }

        public int RetryPeriodInMinutes
        {
            get { return this.retryPeriodInMinutes; }
            set
            {
                this.retryPeriodInMinutes = value;
                this.NotifyPropertyChanged("RetryPeriodInMinutes");
            }
        }

        /// <summary>
        /// True to register the agent as the computer in ReRegisterAsComputer, which is already
        /// known to the vault, rather than as a new computer.
        /// </summary>
        public bool ReRegister { get; set; }

        public Computer ReRegisterAsComputer { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Defaults of a vault created on the agent rather than loaded from it.
        /// </summary>
        protected virtual void SetDefaultValues(bool isNew)
        {
            this.retryPeriodInMinutes = DefaultRetryPeriodInMinutes;
            this.retryDelayInSeconds = DefaultRetryDelayInSeconds;
        }

        /// <summary>
        /// A copy of the wrapped settings with the surfaced fields written back.
        /// </summary>
        internal VaultSettings ToSoapObject()
        {
            VaultSettings vaultSettings = Cloner.Clone(this.soapObject);
            vaultSettings.vaultComputerId = this.vaultReference == null ? null : this.vaultReference.VaultComputerId.ToString();
            vaultSettings.retryPeriod = this.retryPeriodInMinutes;
            vaultSettings.retryDelay = this.retryDelayInSeconds;
            return vaultSettings;
        }

        #endregion
    }
}
