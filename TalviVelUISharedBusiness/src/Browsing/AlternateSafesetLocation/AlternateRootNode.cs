using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.AlternateSafesetLocation
{
    /// <summary>
    /// A drive or root of the alternate safeset location.
    /// </summary>
    [Serializable]
    internal class AlternateRootNode : AlternateChildNode
    {
        public AlternateRootNode(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent, DataSourceType dataSourceType)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent, dataSourceType)
        {
        }

        public override IconType IconType
        {
            get { return IconType.Alternate; }
        }
    }
}
