/*
 * A selectable system-state item in a catalog browse that carries its safeset id. It reports a
 * zero size and DateTime.MinValue as its modification time, so it can be listed alongside catalog
 * files and folders through ICatalogNode.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class CatalogSystemStateSelectableItemNode : SystemStateSelectableItemNode, ICatalogNode, INode
    {
        private uint safesetId;

        /// <summary>
        /// Arguments reach the base in the same order, and safesetId is not checked.
        /// </summary>
        public CatalogSystemStateSelectableItemNode(NodeType nodeType, string id, string displayName, string internalName, string displayPath, 
            string internalPath, IAgentInternal agent, uint safesetId) : base(nodeType, id, displayName, internalName, displayPath, internalPath, agent)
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
