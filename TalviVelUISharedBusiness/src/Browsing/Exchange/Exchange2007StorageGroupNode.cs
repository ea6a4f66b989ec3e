/*
 * Represents an Exchange 2007 storage group in object browsing. It overrides only the icon and
 * node type reported by Exchange2003Node, so everything else, including expansion, comes from that
 * base.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2007StorageGroupNode : Exchange2003Node
    {
        public Exchange2007StorageGroupNode(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        { }

        /// <summary>
        /// The factory gives it the wildcard as internal name and an empty display path.
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.Exchange2007StorageGroup; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2007StorageGroup; }
        }
    }
}
