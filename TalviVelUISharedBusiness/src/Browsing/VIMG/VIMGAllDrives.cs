/*
 * Provides the selectable root entry for backing up the entire machine in a volume-image browse
 * tree. It is built with no parent container and only carries a plain selection flag, which raises
 * no change notification.
 */
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG
{
	internal class VIMGAllDrives : AbstractNode, ISelectableNode, INode
	{
		public override IconType IconType => IconType.VolumeImage;

		public override NodeType NodeType => NodeType.BackupEntireMachine;

		public bool Selected { get; set; }

		public VIMGAllDrives(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, null)
		{
		}
	}
}
