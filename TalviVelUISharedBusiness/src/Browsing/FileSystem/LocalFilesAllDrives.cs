/*
 * A top-level, parentless node for backing up the entire machine; its Selected flag is a plain
 * auto-property, so unlike File it raises no notification and has no implicit-selection check.
 */
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{

    internal class LocalFilesAllDrives : AbstractNode, ISelectableNode
    {
        public LocalFilesAllDrives(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, null)
        { }

        public override IconType IconType
        {
            get
            {
                return IconType.File;
            }
        }

        public override NodeType NodeType => NodeType.BackupEntireMachine;

        public bool Selected { get; set; }
    }
}
