using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// Represents a browse tree containing nodes, and mechanisms for lazily loading those nodes.
    /// </summary>
    [System.Serializable]
    internal abstract class AbstractBrowseTree : BusinessObject, IBrowseTree
    {
        #region Member variables        
        /// <summary>
        /// The root agent decorator.
        /// </summary>        
        protected IAgentInternal agent;

        /// <summary>
        /// The root nodes.
        /// </summary>
        internal ICollection<INode> rootNodes;

        /// <summary>
        /// The maximum number of nodes to return for each page.
        /// </summary>
        private uint pageSize = AbstractBrowseRequest.DEFAULT_PAGE_SIZE;

        /// <summary>
        /// A flag indicating whether or not paging is enabled.
        /// </summary>
        private bool enablePaging = false;
        #endregion

        #region OnChangeEvent
        /// <summary>
        /// The explicit add and remove let NotifyOnChanged raise the private delegate directly.
        /// </summary>
        [field: System.NonSerialized]
        private event BrowseTreeChangedEventHandler onChangedEvent;
        public event BrowseTreeChangedEventHandler OnChanged
        {
            add { this.onChangedEvent += value; }
            remove { this.onChangedEvent -= value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The agent is required because root nodes are loaded through it.
        /// </summary>
        internal AbstractBrowseTree(IAgentInternal agent)
        {
            if (agent == null)
            {
                throw new System.ArgumentNullException("agent");
            }

            this.agent = agent;
        }
        #endregion

        #region IBrowseTree Members
        #region Non-interface properties (used internally)
        /// <summary>
        /// Gets or sets a value indicating whether paging is enabled for this tree.
        /// </summary>
        public bool EnablePaging
        {
            get { return enablePaging; }
            set { enablePaging = value; }
        }

        /// <summary>
        /// Gets or sets the number of items allowed on each page.
        /// </summary>
        public uint PageSize
        {
            get { return pageSize; }
            // Same rule as the request constructor: zero is rejected because requests built from
            // this size would fail.
            set
            {
                if (value == 0)
                {
                    throw new System.ArgumentOutOfRangeException("Page size cannot be zero.");
                }
                pageSize = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the node indicated by the specified node ID from this tree, or null if
        /// the matching node cannot be found.
        /// </summary>
        /// <param name="id">The node ID to find.</param>
        /// <returns>An INode instance, or null.</returns>
        public INode this[string id]
        {
            get
            {
                // Returns null before the roots are loaded. Unlike RootNodes, it does not trigger
                // loading.
                if (this.rootNodes == null)
                {
                    return null;
                }

                foreach (INode rootNode in this.rootNodes)
                {
                    INode foundNode = rootNode[id];
                    if (foundNode != null) return foundNode;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets all of the selected nodes in this tree.
        /// </summary>
        public IEnumerable<ISelectableNode> SelectedNodes
        {
            // Returns a new list on each call, so the caller can change selection while
            // enumerating it.
            get
            {
                ICollection<ISelectableNode> selectedNodes = new List<ISelectableNode>();

                if (this.rootNodes != null)
                {
                    foreach (INode rootNode in this.rootNodes)
                    {
                        AddSelectedNodes(rootNode, selectedNodes);
                    }
                }

                return selectedNodes;
            }
        }

        /// <summary>
        /// Selected nodes are collected and their children are still visited, so selected
        /// descendants of a selected node are also included.
        /// </summary>
        private void AddSelectedNodes(INode node, ICollection<ISelectableNode> selectedNodes)
        {
            if (node is ISelectableNode)
            {
                ISelectableNode selectableNode = node as ISelectableNode;
                if (selectableNode.Selected)
                {
                    selectedNodes.Add(selectableNode);
                }
            }

            if (node is IContainerNode)
            {
                IContainerNode containerNode = node as IContainerNode;
                foreach (INode child in containerNode.Children)
                {
                    AddSelectedNodes(child, selectedNodes);
                }
            }
        }

        public void ClearSelectedNodes()
        {
            // SelectedNodes is a snapshot, so clearing Selected during the loop does not disturb
            // the enumeration.
            foreach (ISelectableNode selectedNode in this.SelectedNodes)
            {
                selectedNode.Selected = false;
            }
        }

        #region Loading of Root Nodes
        public IEnumerable<INode> RootNodes
        {
            get
            {
                // A null result from LoadRootNodes leaves rootNodes null, so loading and
                // notification are tried again on the next access.
                if (this.rootNodes == null)
                {
                    // This lazily loads all root nodes the first time a client requests them.
                    SetUpRootNodes();
                    // Fires only after rootNodes is set and every root is attached to this tree,
                    // so handlers see a complete tree.
                    NotifyRootNodesLoaded();
                }

                return this.rootNodes;
            }
        }

        private void SetUpRootNodes()
        {
            this.rootNodes = this.LoadRootNodes();

            // Ensure the tree is associated to all returned root nodes.
            if (this.rootNodes != null)
            {
                foreach (INode rootNode in this.rootNodes)
                {
                    // Tree can be set only once, so roots that already have a tree are skipped to
                    // avoid InvalidOperationException.
                    if (rootNode.Tree == null)
                    {
                        rootNode.Tree = this;
                    }
                }
            }
        }
        protected abstract ICollection<INode> LoadRootNodes();

        private void NotifyRootNodesLoaded()
        {
            // Adds all root nodes, as the tree is being populated from scratch.
            BrowseTreeEventArgs browseTreeEventArgs = new BrowseTreeEventArgs();
            if (this.rootNodes != null)
            {
                foreach (INode addedRootNode in this.rootNodes)
                {
                    browseTreeEventArgs.IncludeAddedNode(addedRootNode);
                }
            }
            // Raised even when there are no roots, with empty added and removed lists.
            NotifyOnChanged(this, browseTreeEventArgs);
        }

        /// <summary>
        /// Public so that nodes can report their own changes through the tree's event.
        /// </summary>
        public void NotifyOnChanged(object sender, BrowseTreeEventArgs e)
        {
            if (this.onChangedEvent != null)
            {
                this.onChangedEvent(sender, e);
            }
        }
        #endregion
        #endregion
    }
}
