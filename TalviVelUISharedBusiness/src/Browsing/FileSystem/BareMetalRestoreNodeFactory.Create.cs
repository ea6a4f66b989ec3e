using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal partial class BareMetalRestoreNodeFactory
    {
        /// <summary>
        /// Only the bare metal restore root is built without a browse entry.
        /// </summary>
        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            if (nodeType != NodeType.BMR && nodeType != NodeType.LinuxBMR)
            {
                throw new NotSupportedException("Node type not supported: " + nodeType.ToString());
            }

            return this.CreateRootNode();
        }

        /// <summary>
        /// Advances the request to the next page; the More node carries it.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            browseRequest.IncrementPageNumber();
            return new More(this.parentId + position.separator, this.agent, null, browseRequest);
        }
    }
}
