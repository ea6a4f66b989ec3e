using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness
{
    /// <summary>
    /// The volumes that hold SQL Server files, selected together for a volume image backup.
    /// </summary>
    class ApplicationAwarenessSqlVolumesNode : AbstractNode, ISelectableNode
    {
        public ApplicationAwarenessSqlVolumesNode(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, null)
        {
        }

        public bool Selected { get; set; }

        public override IconType IconType
        {
            get { return IconType.SqlServer; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.VolumeImageSqlVolumes; }
        }
    }
}
