namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using SOAPObject = TalviVel.Shared.AgentAPI.SOAP.AutoUpgradeSettings;

    /// <summary>Control to automatically update agent</summary>
    public class AutoUpgradeSettings
    {
        /// <summary>Gets or sets a value indicating whether the agent can auto upgrades</summary>
        public bool EnableAutoUpgrade
        {
            get; set;
        }

        /// <summary>The soap object for AutoUpgradeSettings</summary>
        /// <returns>The soap object</returns>
        internal SOAPObject ToSoapObject()
        {
            // Each call builds a new soap object, and only autoUpgrade is set on it.
            return new SOAPObject 
            {
                autoUpgrade = this.EnableAutoUpgrade
            };
        }
    }
}
