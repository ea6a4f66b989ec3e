using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A generic node that exists in a browse tree.  This class contains the properties that are common
    /// for all node types, and defers all job-type-specific operations to derived classes.
    /// </summary>
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
    [System.Serializable]
    internal abstract class AbstractNode : BusinessObject, INode
    {
        #region Member variables
        protected IContainerNode parent;
        protected string id;
        protected string internalName;
        protected string displayName;
        protected string internalPath;
        protected string displayPath;
        protected IAgentInternal agent;
        private IBrowseTree browseTree;
        #endregion

        #region Abstract Declarations
        public abstract IconType IconType { get; }

        public abstract NodeType NodeType { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// A child's ID must start with its parent's ID and be longer than it. Lookups by ID walk
        /// the tree by prefix and depend on this.
        /// </summary>
        protected AbstractNode(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
        {
            // Validate arguments.
            if (id == null)
            {
                throw new System.ArgumentNullException("id");
            }
            // The display name must be non-empty, while internal names and paths may be null.
            if (string.IsNullOrEmpty(displayName))
            {
                throw new System.ArgumentException("Cannot be null or empty.", "displayName");
            }
            if (agent == null)
            {
                throw new System.ArgumentNullException("agent");
            }
            if (parent != null)
            {
                // Also rejects an ID equal to the parent's, which would make the parent prefix
                // match itself.
                if (!id.StartsWith(parent.Id) || id.Length == parent.Id.Length)
                {
                    throw new System.InvalidOperationException("The ID of the parent node must be a substring of the node ID.");
                }
            }

            this.parent = parent;
            this.id = id;
            this.internalName = internalName;
            this.displayName = displayName;
            this.internalPath = internalPath;
            this.displayPath = displayPath;
            this.agent = agent;
        }
        #endregion

        #region INode properties
        /// <summary>
        /// Gets a unique identifier for this node.  This ID can be used to find this particular node in a tree.
        /// </summary>
        public virtual string Id
        {
            get { return id; }
        }

        /// <summary>
        /// Gets the internal name of file or directory that this node represents in the browse tree.       
        /// This can be ignored if the derived node has a "real" name; e.g. OracleNode.
        /// </summary>
        public virtual string InternalName
        {
            get { return internalName; }
        }
        
        /// <summary>
        /// Gets or sets the display name of this node (what will be shown to the user in the browse tree).
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>
        /// Defaults to the display name, and subclasses may override it.
        /// </summary>
        public virtual string TipText
        {
            get { return displayName; }
        }

        /// <summary>
        /// Gets the internal path of this node (in native agent format).
        /// This can be ignored if the derived node has a "real" name; e.g. OracleNode.
        /// </summary>
        public virtual string InternalPath
        {
            get { return internalPath; }
        }
        
        /// <summary>
        /// Gets the display path of this node (how it will be shown to the user in the browse tree).
        /// </summary>
        public string DisplayPath
        {
            get { return displayPath; }
        }

        public IContainerNode Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Gets the tree that this node belongs to.  This value will only be null if the tree has not been set on this node.
        /// </summary>
        public IBrowseTree Tree
        {
            // Child nodes always report the parent's tree, so only root nodes use their own field.
            get
            {
                if (parent != null)
                {
                    return parent.Tree;
                }
                else
                {
                    return browseTree;
                }
            }
            set
            {
                // Once a tree is set it cannot be set again, even to the same tree; assigning null
                // first has no effect.
                if (browseTree != null)
                {
                    // The tree has already been set once.
                    throw new System.InvalidOperationException("Tree cannot be set more than once.");
                }
                else if (browseTree != value)
                {
                    browseTree = value;
                    NotifyPropertyChanged("Tree");
                }
            }
        }

        /// <summary>
        /// Gets the tree's page size.
        /// </summary>
        protected uint PageSize
        {
            get
            {
                // Falls back to the default page size while the node is not yet attached to a
                // tree.
                if (this.Tree != null)
                {
                    return this.Tree.PageSize;
                }
                else
                {
                    return AbstractBrowseRequest.DEFAULT_PAGE_SIZE;
                }
            }
        }

        /// <summary>
        /// True iff the parent node is selected or implicitly selected.
        /// </summary>
        public bool ImplicitlySelected
        {
            // Recursive up the parent chain, so the cost grows with depth.
            get
            {
                if (this.parent == null)
                {
                    return false;
                }

                // If the parent node is selected, this node is implicitly selected.
                if ((this.parent is ISelectableNode && ((ISelectableNode)this.parent).Selected) ||
                    this.parent.ImplicitlySelected)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True iff any of this node's children are selected.
        /// </summary>
        public bool PartiallySelected
        {
            get
            {
                // Recursive over all descendants. It stops at the first selected one, but
                // enumerating Children may itself load them.
                if (this is IContainerNode)
                {
                    IContainerNode containerNode = (IContainerNode)this;
                    foreach (INode child in containerNode.Children)
                    {
                        if (child is ISelectableNode && ((ISelectableNode)child).Selected)
                        {
                            return true;
                        }
                        if (child.PartiallySelected)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the node indicated by the specified node ID, starting at this node.  If the
        /// specified node does not exist in the tree (derived from this node), return null.
        /// </summary>
        /// <param name="id">The node ID to find.</param>
        /// <returns>An INode instance, or null.</returns>
        public INode this[string id]
        {
            get
            {
                if (id == null)
                {
                    return null;
                }

                if (this.id == id)
                {
                    return this;
                }

                // Follows the first child whose ID is a prefix of the target, relying on child IDs
                // being unique prefixes.
                if (this is IContainerNode)
                {
                    IContainerNode containerNode = (IContainerNode)this;

                    // Copy the collection so that it doesn't get changed by other threads while enumerating.
                    List<INode> children = new List<INode>(containerNode.Children);
                    // Children that are not AbstractNode would throw InvalidCastException here.
                    foreach (AbstractNode child in children)
                    {
                        // IDs end with a separator, so folder 'a\' does not match the path 'ab\x'.
                        if (id.StartsWith(child.Id))
                        {
                            return child[id];
                        }
                    }
                }

                return null;
            }
        }
        #endregion

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Id=[" + this.id + "], InternalName=[" + this.internalName + "], DisplayName=[" + this.displayName + "]");
            sb.Append(", InternalPath=[" + this.internalPath + "], DisplayPath=[" + this.displayPath + "]");
            if (this.parent != null)
            {
                sb.Append(", ParentId=[" + this.parent.Id + "]");
            }
            if (this is ISelectableNode)
            {
                ISelectableNode node = this as ISelectableNode;
                sb.Append(", Selected: " + node.Selected.ToString());
            }
            if (this is IExpandableNode)
            {
                IExpandableNode node = this as IExpandableNode;
                sb.Append(", Expanded: " + node.Opened.ToString());
            }

            sb.Append(", Type: " + this.GetType().Name);

            // Recurses into every child, so the output includes the whole subtree.
            if (this is IContainerNode)
            {
                foreach (INode child in (this as IContainerNode).Children)
                {
                    sb.Append("\n" + child.ToString());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// The setter always throws. Subclasses that support translation must override both
        /// accessors.
        /// </summary>
        public virtual bool NeedsTranslation
        {
            get
            {
                return false;
            }
            set
            {
                throw new System.NotSupportedException("The method or operation is not implemented.");
            }
        }
    }
}
