/*
 * Identifies an agent by its Guid alone, so two references with the same id compare equal and hash
 * alike, which lets them serve as dictionary keys or set members.
 */
using System;

namespace TalviVel.UI.Shared.Business.Agents
{
    [Serializable]
    public class AgentReference : BusinessObject
    {
        public AgentReference(Guid agentId)
        {
            this.agentId = agentId;
        }

        internal Guid AgentId
        {
            get { return agentId; }
        }

        public override string ToString()
        {
            return agentId.ToString();
        }

        public override bool Equals(object obj)
        {
            var agentReference = obj as AgentReference;

            // A null argument, or one that is not an AgentReference, gives false.
            return agentReference != null && agentId.Equals(agentReference.agentId);
        }

        public override int GetHashCode()
        {
            return agentId.GetHashCode();
        }

        private readonly Guid agentId;
    }
}
