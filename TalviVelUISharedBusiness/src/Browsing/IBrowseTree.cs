using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface IBrowseTree
    {
        /// <summary>The child selectable nodes attached to this instance, that have been explicitly selected by the user.</summary>
        IEnumerable<ISelectableNode> SelectedNodes { get; }

        /// <summary>The root nodes attached to this instance.</summary>
        IEnumerable<INode> RootNodes { get; }

        /// <summary>Unselects all selectable nodes attached to this instance.</summary>
        void ClearSelectedNodes();

        /// <summary>The node with the specified id.</summary>
        /// <param name="id">The unique identifier of the node (node id).</param>
        INode this[string id] { get; }

        /// <summary>Whether to enable paging on browse responses.</summary>
        /// <remarks>
        ///     <para>
        ///         If paging is enabled:
        ///     </para>
        ///     <list type="bullet">
        ///         <item>The number of child nodes expanded for the response is controlled by the
        ///               set <see cref="PageSize"/>. Any child nodes that do not fit on a page
        ///               are represented by a <see cref="MoreNode"/> instead.
        ///         </item>
        ///         <item>The browsing cache is cleared if a user subsequently navigates up
        ///               and back down the tree. This means the node paging is reset.
        ///         </item>
        ///     </list>
        ///     <para>
        ///         If paging is disabled:
        ///     </para>
        ///     <list type="bullet">
        ///         <item>All child nodes are expanded for the response.</item>
        ///         <item>The browsing cache is left unchanged when users navigate up
        ///               and back down the tree. The cache is cleared upon each new
        ///               browse request.
        ///         </item>
        ///     </list>
        /// </remarks>
        bool EnablePaging { get; set; }

        /// <summary>The number of nodes expanded per response.</summary>
        /// <remarks>Ignored if <see cref="EnablePaging"/> is <see langword="false" />.</remarks>
        uint PageSize { get; set; }

        /// <summary>Event raised every time an operation on this instance mutates its state.</summary>
        event BrowseTreeChangedEventHandler OnChanged;

        /// <summary>Notifies event handlers with the specified arguments.</summary>
        void NotifyOnChanged(object sender, BrowseTreeEventArgs e);
    }
}
