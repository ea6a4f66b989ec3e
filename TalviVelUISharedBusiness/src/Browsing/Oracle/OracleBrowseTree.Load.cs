using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Oracle
{
    internal partial class OracleBrowseTree
    {
        /// <summary>
        /// The roots are the children of the empty start location; none when the browse is not
        /// implemented.
        /// </summary>
        protected override ICollection<INode> LoadRootNodes()
        {
            return new List<INode>(this.GetChildNodes(string.Empty, null) ?? new INode[0]);
        }

        public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
        {
            IObjectBrowseRequest request = new OracleBrowseRequest(nodeId, this.PageSize, credentials);
            request.PageNumber = pageNumber;

            IEnumerable<INode> nodes = null;
            try
            {
                nodes = this.agent.BrowseObjects(request, this.nodeFactory);
            }
            catch (NotImplementedException)
            {
            }
            return nodes;
        }
    }
}
