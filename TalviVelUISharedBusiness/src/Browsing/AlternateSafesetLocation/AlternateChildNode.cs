using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;

namespace TalviVel.UI.Shared.Business.Browsing.AlternateSafesetLocation
{
    /// <summary>
    /// A folder of the alternate safeset location. Its children are browsed in the same data
    /// source as the node itself.
    /// </summary>
    [Serializable]
    internal class AlternateChildNode : Folder
    {
        private DataSourceType dataSourceType;

        public AlternateChildNode(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent, DataSourceType dataSourceType)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            this.dataSourceType = dataSourceType;
        }

        public override NodeType NodeType
        {
            get { return NodeType.Alternate; }
        }

        protected override IEnumerable<INode> GetChildNodes()
        {
            AlternateSafesetLocationBrowseRequest browseRequest = new AlternateSafesetLocationBrowseRequest(this.id, this.PageSize, this.dataSourceType);
            INodeFactory nodeFactory = new AlternateSafesetLocationNodeFactory(this.agent, this);

            if (Tree != null && Tree.EnablePaging)
            {
                return agent.BrowseObjects(browseRequest, nodeFactory);
            }

            return agent.BrowseAllObjects(browseRequest, nodeFactory);
        }

        protected override IEnumerable<INode> GetMoreNodes(More more)
        {
            return agent.BrowseObjects((IObjectBrowseRequest)more.BrowseRequest, new AlternateSafesetLocationNodeFactory(this.agent, this));
        }
    }
}
