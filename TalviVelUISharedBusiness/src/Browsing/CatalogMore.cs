/*
 * A paging placeholder for catalog trees: it adds a safeset id to More so it can stand among
 * catalog nodes, and it reports a zero size and no modification time.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Browsing
{
    [Serializable]
    internal class CatalogMore : More, ICatalogNode
    {
        private uint safesetId;

        public CatalogMore(string id, uint safesetId, IAgentInternal agent, IContainerNode parent, IBrowseRequest browseRequest) : 
            base(id, agent, parent, browseRequest)
        {
            this.safesetId = safesetId;
        }

        public uint SafesetId
        {
            get
            {
                return safesetId;
            }
        }

        public FileSize Size
        {
            get
            {
                // A new zero FileSize is built on every read, so callers never share one instance.
                return new FileSize(0);
            }
        }

        public DateTime? ModificationTime
        {
            get
            {
                return null;
            }
        }
    }
}
