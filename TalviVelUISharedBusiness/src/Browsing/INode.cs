namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface INode
    {
        /// <summary>The unique identifier of this instance.</summary>
        /// <remarks>
        ///     The id is a special string not supposed to be human-readable, and
        ///     should be considered opaque data in which the rules governing its
        ///     construction should be irrelevant. The only thing you can rely upon
        ///     is that this value must be universally unique, to allow to easily
        ///     find it back from a node collection.
        /// </remarks>
        string Id { get; }
        /// <summary>
        /// Internal names and paths are used for requests, display names and paths for the UI.
        /// </summary>
        string InternalName { get; }
        string DisplayName { get; }
        string InternalPath { get; }
        string DisplayPath { get; }
        string TipText { get; }
        IContainerNode Parent { get; }
        bool PartiallySelected { get; }
        bool ImplicitlySelected { get; }
        IconType IconType { get; }

        /// <summary>Finds the node with the specified unique identifier.</summary>
        /// <param name="id">The unique identifier of the node (node id).</param>
        INode this[string id] { get; }

        /// <summary>
        /// Settable so a node can be attached to the tree it belongs to after it is created.
        /// </summary>
        IBrowseTree Tree { get; set; }

        NodeType NodeType { get; }

        /// <summary>
        /// True when DisplayName must be localized before it is shown.
        /// </summary>
        bool NeedsTranslation { get; }
    }
}
