/*
 * A leaf node for one bare metal restore device. It keeps no children or selection state, reports
 * a file icon and the BMRDevice node type, and hands its names and paths to AbstractNode with a
 * null parent.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    class BareMetalRestoreItemNode : AbstractNode
    {
        public BareMetalRestoreItemNode(
            string id, 
            string internalName, 
            string displayName, 
            string internalPath, 
            string displayPath,
            TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, 
            string parentId ) :
            base( id, internalName, displayName, internalPath, displayPath, agent, null )
        {
        }

        public override IconType IconType {
            get { return IconType.File; }
        }

        public override NodeType NodeType {
            get { return NodeType.BMRDevice; }
        }
    }
}
