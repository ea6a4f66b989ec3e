using System;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An Exchange2003Node that represents a storage group on an Exchange server. Do not construct
    /// directly. Only create these via an <see cref="Exchange2003BrowseTree"/>.
    /// </summary>
    [Serializable]
    internal class Exchange2003StorageGroupNode : Exchange2003Node
    {
        public Exchange2003StorageGroupNode(string id, string internalName, string displayName,
            string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        public override IconType IconType
        {
            // Only the icon and node type differ from Exchange2003Node.
            get { return IconType.Exchange2003StorageGroup; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2003StorageGroup; }
        }
    }
}
