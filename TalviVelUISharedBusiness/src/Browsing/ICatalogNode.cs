/*
 * Adds the owning safeset id, a size and a nullable modification time to a browse node.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface ICatalogNode : INode
    {
        uint SafesetId { get; }
        FileSize Size { get; }
        DateTime? ModificationTime { get; }
    }
}
