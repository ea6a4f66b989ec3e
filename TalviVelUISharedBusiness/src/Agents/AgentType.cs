/*
 * Wraps the shared AgentType enum as an EnumeratedType, with one static instance per known value,
 * named after the enum member. The internal string constructor takes agent type names from
 * outside. It maps any unknown name to Undefined, so the enum value and the stored name stay
 * consistent, and it logs a warning for each such name.
 */
using System;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Agents
{
    [Serializable]
    public class AgentType : EnumeratedType
    {
        public static readonly AgentType Archive                = new AgentType(TalviVel.Shared.Constants.AgentType.Archive);
        public static readonly AgentType ClusterHost            = new AgentType(TalviVel.Shared.Constants.AgentType.ClusterHost);
        public static readonly AgentType Desktop                = new AgentType(TalviVel.Shared.Constants.AgentType.Desktop);
        public static readonly AgentType EdpmAppliance          = new AgentType(TalviVel.Shared.Constants.AgentType.EdpmAppliance);
        public static readonly AgentType ISeries                = new AgentType(TalviVel.Shared.Constants.AgentType.ISeries);
        public static readonly AgentType SBE                    = new AgentType(TalviVel.Shared.Constants.AgentType.SBE);
        public static readonly AgentType Server                 = new AgentType(TalviVel.Shared.Constants.AgentType.Server);
        public static readonly AgentType Undefined              = new AgentType(TalviVel.Shared.Constants.AgentType.Undefined);
        public static readonly AgentType VirtualServer          = new AgentType(TalviVel.Shared.Constants.AgentType.VirtualServer);
        public static readonly AgentType VSphereAppliance       = new AgentType(TalviVel.Shared.Constants.AgentType.VSphereAppliance);
        public static readonly AgentType WindowsRecoveryAgent   = new AgentType(TalviVel.Shared.Constants.AgentType.WindowsRecoveryAgent);
        public static readonly AgentType HyperVCoordinator      = new AgentType(TalviVel.Shared.Constants.AgentType.HyperVCoordinator);
        public static readonly AgentType Vda                    = new AgentType(TalviVel.Shared.Constants.AgentType.Vda);

        private AgentType(TalviVel.Shared.Constants.AgentType agentType) : base(agentType, agentType.ToString()) { }
        /// <summary>
        /// Both helpers run the same Enum.IsDefined check, so either both give the parsed value and
        /// its name or both give Undefined.
        /// </summary>
        internal AgentType(string value) : base(GetAgentTypeFromString(value), ValueOrUndefined(value)) { }

        private static string ValueOrUndefined(string value)
        {
            return Enum.IsDefined(typeof(TalviVel.Shared.Constants.AgentType), value) ? value : TalviVel.Shared.Constants.AgentType.Undefined.ToString();
        }

        private static TalviVel.Shared.Constants.AgentType GetAgentTypeFromString(string value)
        {
            Type type = typeof(TalviVel.Shared.Constants.AgentType);
            // Enum.IsDefined is case-sensitive, so only exact names get through even though Parse
            // ignores case: "Server" becomes Server, while "server" becomes Undefined with a
            // warning. A null value makes IsDefined throw.
            if (Enum.IsDefined(type, value))
            {
                return (TalviVel.Shared.Constants.AgentType)Enum.Parse(type, value, true);
            }

            // The warning is logged here and not in ValueOrUndefined, so each unknown value
            // produces one warning.
            LogManager.Logger.Warning(string.Format("Unexpected/unknown agent type: {0}. Defaulting to UNDEFINED.", value));
            return TalviVel.Shared.Constants.AgentType.Undefined;
        }
    }
}
