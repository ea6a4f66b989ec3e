/*
 * An expandable node that exposes its children and offers UnselectAll, plus OpenMore for a given
 * expandable node.
 */
using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface IContainerNode : IExpandableNode
    {
        IEnumerable<INode> Children { get; }

        void UnselectAll();

        void OpenMore(IExpandableNode more);
    }
}
