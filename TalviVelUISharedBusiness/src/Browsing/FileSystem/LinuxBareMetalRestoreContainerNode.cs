using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{

    /// <summary>
    /// A bare-metal-restore root container that inherits all behaviour and only reports the
    /// LinuxBMR node type; the BMR factory builds it when Linux support is present.
    /// </summary>
    internal class LinuxBareMetalRestoreContainerNode : BareMetalRestoreContainerNode
    {
        public LinuxBareMetalRestoreContainerNode(string id, string displayName, string internalName, string displayPath, string internalPath, IAgentInternal agent)
            : base(id, displayName, internalName, displayPath, internalPath, agent)
        { }

        public override NodeType NodeType => NodeType.LinuxBMR;
    }

}
