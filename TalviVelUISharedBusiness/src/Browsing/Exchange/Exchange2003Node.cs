using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// An IExpandableNode whose children are each ISelectableNodes. Each selectable node
    /// is presented something like a file system directory or a tree node that acts like
    /// a checkbox—in addition to expanding to show child nodes, selecting the node selects
    /// all of its child nodes by default.
    /// </summary>
    [Serializable]
    internal class Exchange2003Node : AbstractNode, IContainerNode, IExpandableNode, ISelectableNode
    {
        protected bool selected;
        protected bool opened;
        protected bool loaded;

        protected List<INode> children;

        public Exchange2003Node(string id, string internalName, string displayName,
            string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            this.selected = false;
            this.opened = false;
            this.loaded = false;

            this.children = new List<INode>();
        }

        public bool Opened
        {
            get { return this.opened; }
        }

        /// <summary>
        /// Lists the child nodes of this node.
        /// </summary>
        public IEnumerable<INode> Children
        {
            get { return this.children; }
        }



        /// <summary>
        /// Gets/sets whether or not this node is explicitly selected. Emits a notification when
        /// this node is selected or unselected, so the UI can be updated.
        /// </summary>
        /// <remarks>
        /// NOTE: Setting Selected=false unselects all child nodes. Selecting a node of this type
        /// automatically selects all child nodes. This is the required behavior for backup
        /// selections.
        /// </remarks>
        public bool Selected
        {
            get { return this.selected; }
            set
            {
                // Children are unselected on every set, even when the value does not change.
                // UnselectAll also clears this.selected without a notification, so the value from
                // before that call decides whether a notification is raised.
                bool previous = this.selected;
                UnselectAll();

                this.selected = value;
                if (previous != value)
                {
                    NotifyPropertyChanged("Selected");
                }
            }
        }

        public override IconType IconType
        {
            get { return IconType.Exchange2003; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2003; }
        }

        public void UnselectAll()
        {
            this.selected = false;

            // Recurse into expanded child nodes, and make them unselected as well...
            foreach (INode node in this.children)
            {
                ISelectableNode Selectable = node as ISelectableNode;

                if (Selectable != null)
                {
                    // Only children that are already loaded are reached. Children fetched later
                    // start out unselected.
                    Selectable.Selected = false;
                }
            }
        }

        internal void AddChildNode(INode node)
        {
            this.children.Add(node);
        }

        /// <summary>
        /// Gets the child nodes from the tree the first time the node is opened, adds them to
        /// this container node and marks the node as opened.
        /// </summary>
        public void Open()
        {
            // Children are fetched only once. Later opens after a Close only set opened again, and
            // reuse the loaded children.
            if (this.loaded == false)
            {
                IEnumerable<INode> childNodes = GetChildNodes();
                this.children.AddRange(childNodes);
                this.loaded = true;
                // The event is raised after children are added and loaded is set, so handlers see
                // a consistent node.
                NotifyAboutOpen(childNodes);
            }

            this.opened = true;
        }

        public void Open(Credentials credentials)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Obtains the next level of nodes from the tree.
        /// </summary>
        protected virtual IEnumerable<INode> GetChildNodes()
        {
            // Requires Tree to be an IObjectBrowseTree, or the cast throws. The credentials are
            // passed as null.
            return ((IObjectBrowseTree)this.Tree).GetChildNodes(this.Id, null);
        }

        private void NotifyAboutOpen(IEnumerable<INode> childNodes)
        {
            // Without a tree, children are still added but no change event is raised.
            if (this.Tree != null)
            {
                BrowseTreeEventArgs eventArgs = new BrowseTreeEventArgs();

                foreach (INode childNode in childNodes)
                {
                    eventArgs.IncludeAddedNode(childNode);
                }

                this.Tree.NotifyOnChanged(this, eventArgs);
            }
        }

        public void OpenMore(IExpandableNode more)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Close the container node.
        /// </summary>
        public void Close()
        {
            this.opened = false;
        }
    }
}
