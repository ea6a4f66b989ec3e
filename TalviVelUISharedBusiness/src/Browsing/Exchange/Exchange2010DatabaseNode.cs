/*
 * Represents an Exchange 2010 database in object browsing. It inherits everything from
 * Exchange2003MailBoxNode and overrides only the icon and node type it reports.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    [Serializable]
    internal class Exchange2010DatabaseNode : Exchange2003MailBoxNode
    {
        public Exchange2010DatabaseNode(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        { }

        /// <summary>
        /// The factory keeps the entry name as the internal name and uses the parent's start
        /// location as the internal path.
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.Exchange2010Database; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2010Database; }
        }
    }
}
