/*
 * Selectable catalog tree entry for a volume image, or for an app-aware item when a different node
 * type is passed. It inherits selection from VIMGVolume and adds the safeset id and size.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog
{
	[Serializable]
	class VIMGCatalogNode : VIMGVolume, ICatalogNode
	{
		private uint safesetId;
		private FileSize size;
		private NodeType nodeType;
        

        /// <summary>
        /// nodeType defaults to VolumeImage, and the catalog factory passes SqlServer for app-aware
        /// SQL Server entries. The icon below stays the volume image icon either way.
        /// </summary>
        public VIMGCatalogNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, long size, TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, IContainerNode parent, NodeType nodeType = NodeType.VolumeImage)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			if (safesetId == 0)
				throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

			if (size < 0)
				throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

			this.safesetId = safesetId;
			this.size = new FileSize(size);
			this.nodeType = nodeType;

		}

		public override NodeType NodeType
        {
            get { return this.nodeType; }
        }

        public override IconType IconType
		{
			get { return TalviVel.UI.Shared.Business.Browsing.IconType.VolumeImage; }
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
