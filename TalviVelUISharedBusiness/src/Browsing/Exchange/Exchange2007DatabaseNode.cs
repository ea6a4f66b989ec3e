using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// A node that represents a database on an Exchange server. Do not construct
    /// directly. Only create these via an <see cref="Exchange2007BrowseTree"/>.
    /// </summary>
    [Serializable]
    internal class Exchange2007DatabaseNode : AbstractNode
    {
        public Exchange2007DatabaseNode(string id, string internalName, string displayName,
            string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        /// <summary>
        /// This is a plain node that is neither a container nor selectable, so it cannot be opened
        /// or picked.
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.Exchange2007Database; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2007Database; }
        }
    }
}
