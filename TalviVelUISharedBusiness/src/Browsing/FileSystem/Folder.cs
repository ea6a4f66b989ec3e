using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    /// <summary>
    /// Children load once, on first Open, and stay cached across Close and Open.
    /// </summary>
    [Serializable]
    class Folder : AbstractNode, IExpandableNode, INode, IContainerNode, ISelectableNode
    {
        protected bool selected;
        protected bool opened;
        protected bool loaded;
        protected List<INode> children;

        public Folder(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent) 
        {
            selected = false;
            opened = false;
            loaded = false;

            children = new List<INode>();
        }

        public IEnumerable<INode> Children
        {
            get
            {
                return children;
            }
        }

        public bool Opened
        {
            get
            {
                return opened;
            }
        }

        /// <summary>
        /// Setting clears this node and all descendants first, so selecting a folder drops any
        /// selection inside it; setting false also does this.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }

            set
            {
                // check that we are NOT implicitly selected 
                if (ImplicitlySelected)
                    throw new InvalidOperationException("An implicitly selected node cannot be selected.");

                bool wasSelected = selected;

                // unselect everything so we get a single selection action
                UnselectAll();

                // The change is raised only when the value really changes, though descendants were
                // cleared either way.
                selected = value;
                if (wasSelected != value)
                {
                    NotifyPropertyChanged("Selected");
                }
            }
        }

        public override IconType IconType
        {
            get { return IconType.Folder; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Folder; }
        }

        /// <summary>
        /// Recurses through container children; leaf children are reset through ISelectableNode,
        /// and other nodes are skipped.
        /// </summary>
        public void UnselectAll() 
        {
            selected = false;
            foreach (INode child in children) 
            {
                IContainerNode containerNode = child as IContainerNode;
                if (containerNode != null) 
                    containerNode.UnselectAll();
                else
                { 
                    ISelectableNode selectableNode = child as ISelectableNode;
                    if (selectableNode != null)
                        selectableNode.Selected = false;
                }    
            }
        }

        internal void AddChildNode(INode node)
        {
            children.Add(node);
        }

        public void Open() 
        {
            // check if not loaded
            if (!loaded) 
            {
                // load the children nodes
                IEnumerable<INode> childNodes = GetChildNodes();
                // Children are appended to the cached list before the loaded flag is set; an
                // exception from the agent leaves the node unloaded, so a later Open retries.
                children.AddRange(childNodes);

                // set the node object as "loaded"
                loaded = true;

                // notify all the registered parties about what nodes have been added
                NotifyAboutOpen(childNodes);
            }

            // set the node object as "opened"
            opened = true;
        }

        public void Open(Credentials credentials)
        {
            throw new NotImplementedException();
        }

        protected virtual IEnumerable<INode> GetChildNodes() 
        {
            // create the node factory we need to get the children
            INodeFactory nodeFactory = new FileSystemNodeFactory(this.agent, this);

            // create an object browse request object
            IObjectBrowseRequest browseRequest = new FileSystemBrowseRequest(this.id, this.PageSize);

            // check if paging is enabled
            ICollection<INode> childNodes;
            // Without a tree, or with paging off, everything is fetched in one call and no More
            // node is expected.
            if (Tree != null && Tree.EnablePaging)
            {
                // perform the request
                childNodes = agent.BrowseObjects(browseRequest, nodeFactory);
            }
            else
            {
                childNodes = agent.BrowseAllObjects(browseRequest, nodeFactory); 
            }

            // return the child nodes
            return childNodes;
        }

        private void NotifyAboutOpen(IEnumerable<INode> childNodes)
        {
            // check if we have a tree object to notify (child folders may not have it)
            if (Tree != null)
            {
                // create the event args to pass the added nodes
                BrowseTreeEventArgs eventArgs = new BrowseTreeEventArgs();

                // include the added nodes
                foreach (INode childNode in childNodes)
                    eventArgs.IncludeAddedNode(childNode);

                // notify the registered parties of the change
                Tree.NotifyOnChanged(this, eventArgs);
            }      
        }

        /// <summary>
        /// The More node passed in must be a More, or the cast throws. It is removed and its page
        /// is appended at the end, which keeps the listing in order.
        /// </summary>
        public void OpenMore(IExpandableNode more)
        {
            More myMore = (More)more;

            // load the nodes under more and get the new nodes created
            IEnumerable<INode> childNodes = this.GetMoreNodes(myMore);

            // replace the more node by its children
            this.children.Remove(more);
            this.children.AddRange(childNodes);

            // notify all the registered parties about what nodes have been added and removed
            NotifyAboutOpenMore(childNodes, more);
        }

        protected virtual IEnumerable<INode> GetMoreNodes(More more)
        {
            // create the node factory we need to get the children
            INodeFactory nodeFactory = new FileSystemNodeFactory(this.agent, this);

            // create an object browse request object
            IObjectBrowseRequest browseRequest = (IObjectBrowseRequest)more.BrowseRequest;

            // perform the request
            return agent.BrowseObjects(browseRequest, nodeFactory);
        }

        private void NotifyAboutOpenMore(IEnumerable<INode> addedNodes, INode removedNode)
        {
            // check if we have a tree object to notify (child folders may not have it)
            if (Tree != null)
            {
                // create the event args to pass the added nodes
                BrowseTreeEventArgs eventArgs = new BrowseTreeEventArgs();

                // include the added nodes
                foreach (INode addedNode in addedNodes)
                    eventArgs.IncludeAddedNode(addedNode);

                // include the removed node
                eventArgs.IncludeRemovedNode(removedNode);

                // notify the registered parties of the change
                Tree.NotifyOnChanged(this, eventArgs);
            }    
        }

        /// <summary>
        /// Only the flag is cleared, so reopening never goes back to the agent.
        /// </summary>
        public void Close()
        {
            // do not clear the children so we don't have to reload them again
            opened = false;
        }
    }
}
