using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;

namespace TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness
{
    /// <summary>
    /// The application awareness root; its children come from its tree, as for bare metal
    /// restore.
    /// </summary>
    class ApplicationAwarenessContainerNode : BareMetalRestoreContainerNode
    {
        public ApplicationAwarenessContainerNode(string id, string displayName, string internalName, string displayPath, string internalPath, IAgentInternal agent)
            : base(id, displayName, internalName, displayPath, internalPath, agent)
        {
        }

        public override IconType IconType
        {
            get { return IconType.Folder; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.VolumeImageApplicationAwareness; }
        }
    }
}
