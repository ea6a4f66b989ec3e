/*
 * A SQL instance node that is both a container and selectable, with a settable data source type.
 */
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
    public interface ISQLInstance : IContainerNode, ISelectableNode
    {
        DataSourceType DataType { get; set; }
    }
}
