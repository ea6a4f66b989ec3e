/*
 * A node factory that can also build a node from a live data source object.
 */
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
    public interface ISQLNodeFactory : INodeFactory
    {
        INode Create(DataSourceLiveObject liveObject);
    }
}
