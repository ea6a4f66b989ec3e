/*
 * Catalog tree entry for a volume image whose backup failed. It carries the safeset id and size,
 * shows the failed-image icon, node type and tip text, and has no modification time.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog
{
	[Serializable]
	class VIMGCatalogFailedNode : AbstractNode, ICatalogNode
	{
		private uint safesetId;
		private FileSize size;

		public VIMGCatalogFailedNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, long size, TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, IContainerNode parent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			// A zero safeset id or a negative size is rejected before any field is set, so a
			// constructed node always has a nonzero safeset id and a non-negative size.
			if (safesetId == 0)
				throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

			if (size < 0)
				throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

			this.safesetId = safesetId;
			this.size = new FileSize(size);
		}

		public override NodeType NodeType
		{
			get { return TalviVel.UI.Shared.Business.Browsing.NodeType.VolumeImageFailed; }
		}

		public override IconType IconType
		{
			get { return IconType.VolumeImageFailed; }
		}

		public override string TipText
		{
			get { return BrowseMessages.FailedVolumeImageTipText; }
		}

		public uint SafesetId
		{
			get { return this.safesetId; }
		}

		public FileSize Size
		{
			get { return this.size; }
		}

		public DateTime? ModificationTime
		{
			get { return null; }
		}
	}
}
