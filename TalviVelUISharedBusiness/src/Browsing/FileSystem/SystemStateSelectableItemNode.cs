/*
 * A leaf system-state node that can be selected, with a plain auto-property flag and no change
 * notification. It has no parent, and its node type is whatever the factory resolved from the
 * name, including Unknown.
 */
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal class SystemStateSelectableItemNode : AbstractNode, ISelectableNode
    {
        private NodeType nodeType;

        public SystemStateSelectableItemNode(NodeType nodeType, string id, string displayName, string internalName, string displayPath, string internalPath, IAgentInternal agent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, null)
        {
            this.nodeType = nodeType;
        }

        public override IconType IconType
        {
            get
            {
                return IconType.File;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return nodeType;
            }
        }

        public bool Selected
        {
            get;
            set;
        }
    }
}
