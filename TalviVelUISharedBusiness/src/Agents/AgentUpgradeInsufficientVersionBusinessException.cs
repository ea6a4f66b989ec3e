/*
 * Signals that an agent upgrade's version is below the minimum accepted, keeping that minimum as
 * the only message format argument.
 */
using System;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentUpgradeInsufficientVersionBusinessException : AgentUpgradeBusinessException
    {
        private readonly Version minAcceptableVersion;

        public AgentUpgradeInsufficientVersionBusinessException(Version minAcceptableVersion, System.Exception innerException)
            : base(ReasonType.InsufficientAgentUpgradeVersion, innerException)
        {
          this.minAcceptableVersion = minAcceptableVersion;
        }

        public AgentUpgradeInsufficientVersionBusinessException(Version minAcceptableVersion)
            : base(ReasonType.InsufficientAgentUpgradeVersion)
        {
            this.minAcceptableVersion = minAcceptableVersion;
        }

        /// <summary>
        /// For an instance of this class, GetType().BaseType is AgentUpgradeBusinessException, so
        /// the prefix becomes "AgentUpgrade". This class therefore reuses the prefix built from its
        /// parent's name instead of one built from its own.
        /// </summary>
        protected override string ResourcePrefix
        {
            get { return GetType().BaseType.Name.Replace("BusinessException", string.Empty); }
        }

        protected override object[] GetMessageFormatObjects()
        {
            var formatObjects = new object[] { minAcceptableVersion };
            return formatObjects;
        }
    }
}
