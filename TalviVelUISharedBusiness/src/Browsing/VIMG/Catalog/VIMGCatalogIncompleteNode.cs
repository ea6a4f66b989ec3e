/*
 * Catalog tree entry for a volume image whose backup is incomplete. It keeps the safeset id and
 * size from the catalog entry, shows the incomplete-image icon, node type and tip text, and
 * reports no modification time.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog
{
	[Serializable]
	class VIMGCatalogIncompleteNode : AbstractNode, ICatalogNode
	{
		private uint safesetId;
		private FileSize size;

        public VIMGCatalogIncompleteNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, long size, TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, IContainerNode parent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			// Both checks run before any field is assigned, though after the base constructor. Any
			// constructed node therefore has a nonzero safeset id and a non-negative size.
			if (safesetId == 0)
				throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

			if (size < 0)
				throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

			this.safesetId = safesetId;
			this.size = new FileSize(size);
		}

		public override NodeType NodeType
		{
			get { return TalviVel.UI.Shared.Business.Browsing.NodeType.VolumeImageIncomplete; }
		}

		public override IconType IconType
		{
			get { return IconType.VolumeImageIncomplete; }
		}

		public override string TipText
		{
			get { return BrowseMessages.IncompleteVolumeImageTipText; }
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
