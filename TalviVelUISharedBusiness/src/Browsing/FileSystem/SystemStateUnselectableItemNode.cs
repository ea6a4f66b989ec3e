using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    /// <summary>
    /// A read-only system-state node. It does not implement ISelectableNode, so a container's
    /// UnselectAll skips it. It reuses the id as the internal path and the display name as the
    /// display path, and it has no parent.
    /// </summary>
    internal class SystemStateUnselectableItemNode : AbstractNode
    {
        private NodeType nodeType;

        public SystemStateUnselectableItemNode(NodeType nodeType, string id, string displayName, string internalName, IAgentInternal agent)
            : base(id, internalName, displayName, id, displayName, agent, null)
        {
            this.nodeType = nodeType;
        }

        public override IconType IconType
        {
            get
            {
                return IconType.Folder;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return nodeType;
            }
        }
    }
}
