using System;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An Exchange2003Node that represents a MS Information Store on an Exchange server. Do not
    /// construct directly. Only create these via an <see cref="Exchange2003BrowseTree"/>.
    /// </summary>
    [Serializable]
    internal class Exchange2003MSInfoStoreNode : Exchange2003Node
    {
        public Exchange2003MSInfoStoreNode(string id, string internalName, string displayName,
            string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        /// <summary>
        /// Only the icon and node type differ from the base Exchange2003Node, so this keeps the
        /// container and selection behaviour.
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.Exchange2003MSInfoStore; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2003MSInfoStore; }
        }
    }
}
