/*
 * An unselectable system-state item in a catalog browse that holds its safeset id. It reports a
 * zero size and DateTime.MinValue as its modification time.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class CatalogSystemStateUnselectableItemNode : SystemStateUnselectableItemNode, ICatalogNode, INode
    {
        private uint safesetId;

        /// <summary>
        /// The base constructor takes nodeType first and displayName before internalName, so the
        /// arguments are reordered when passed on. safesetId is not checked.
        /// </summary>
        public CatalogSystemStateUnselectableItemNode(string id, string internalName, string displayName, NodeType nodeType,
            IAgentInternal agent, uint safesetId) : base(nodeType, id, displayName, internalName, agent)
        {
            this.safesetId = safesetId;
        }

        public uint SafesetId
        {
            get { return safesetId; }
        }

        public FileSize Size
        {
            get { return new FileSize(0); }
        }

        public DateTime? ModificationTime
        {
            get { return DateTime.MinValue; }
        }
    }
}
