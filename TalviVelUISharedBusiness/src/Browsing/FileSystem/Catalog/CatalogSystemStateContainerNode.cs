/*
 * Represents a system-state container inside a catalog browse, tagged with the safeset it belongs
 * to. It reports a size of zero and DateTime.MinValue as its modification time. Like
 * CatalogFolder, it fetches its children through the owning catalog tree.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class CatalogSystemStateContainerNode : SystemStateContainerNode, ICatalogNode, INode
    {
        private uint safesetId;
        
        /// <summary>
        /// Unlike the catalog file and folder constructors, this one accepts any safesetId,
        /// including zero.
        /// </summary>
        public CatalogSystemStateContainerNode(string id, string internalName, string displayName, NodeType nodeType, IAgentInternal agent, uint safesetId) 
            : base(id, internalName, displayName, nodeType, agent) 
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

        protected override System.Collections.Generic.IEnumerable<INode> GetChildNodes() 
        {
            // delegate the work to the tree node
            return ((ICatalogBrowseTree)Tree).GetChildNodes(this.id, this.safesetId);
        }
    }
}
