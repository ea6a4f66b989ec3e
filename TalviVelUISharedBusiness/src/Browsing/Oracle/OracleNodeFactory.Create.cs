using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.Oracle
{
    /// <summary>
    /// Oracle objects have no node types in this version, so no node is built from a browse entry;
    /// OracleBrowseTree turns the NotImplementedException into an empty result.
    /// </summary>
    internal partial class OracleNodeFactory
    {
        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            throw new NotImplementedException("Oracle objects are not browsed.");
        }

        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            throw new NotImplementedException("Oracle objects are not browsed.");
        }

        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            throw new NotImplementedException("Oracle objects are not browsed.");
        }
    }
}
