/*
 * A container node for a vSphere server in a live browse. Its children are fetched through its
 * tree the first time it is opened, kept afterwards, and announced to the tree as added nodes.
 * Selecting the server first clears the server and every selectable child, then sets the server's
 * own flag. Tree must be set before the first Open, because the child query goes through it.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere
{
    [Serializable]
    internal class VsphereVMServerNode : AbstractNode, IContainerNode, ISelectableNode, IExpandableNode
    {
        protected bool selected;
        protected bool opened;
        /// <summary>
        /// Set after the first fetch, so later opens reuse the children instead of querying again.
        /// </summary>
        protected bool loaded;

        /// <summary>
        /// Starts empty; both Open and AddChildNode append to it, and nothing here removes entries.
        /// </summary>
        protected List<INode> children;

        public VsphereVMServerNode(string id, string internalName, string displayName, string internalPath,
                                             string displayPath, IAgentInternal agent, IContainerNode parent) :
                        base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            this.selected = false;
            this.opened = false;
            this.loaded = false;
            this.children = new List<INode>();
        }

        public IEnumerable<INode> Children
        {
            get
            {
                return this.children;
            }
        }

        public bool Opened
        {
            get
            {
                return this.opened;
            }
        }
       
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                // Captured before UnselectAll resets the flag, so the notification reflects the
                // change from the caller's view.
                bool wasSelected = this.selected;
                // Runs even when value is false, so clearing the server also clears every
                // selectable child.
                this.UnselectAll();
                this.selected = value;
                // Notifies only for this node's own flag. Cleared children raise their own
                // notifications through their setters.
                if (wasSelected != value)
                {
                    this.NotifyPropertyChanged("Selected");
                }
            }
        }

        public override IconType IconType
        {
            get
            {
                return IconType.VMServer;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return NodeType.VMServer;
            }
        }

        public void UnselectAll()
        {
            this.selected = false;
            foreach (INode child in this.children)
            {
                ISelectableNode selectableChild = child as ISelectableNode;
                if (selectableChild != null)
                {
                    selectableChild.Selected = false;
                }
            }
        }

        internal void AddChildNode(INode node)
        {
            this.children.Add(node);                
        }

        public void Open()
        {
            // On a reopen after Close the cached children are kept and no second fetch or add
            // event happens.
            if (!this.loaded)
            {
                IEnumerable<INode> childNodes = this.GetChildNodes();
                this.children.AddRange(childNodes);
                this.loaded = true;
                this.NotifyAboutOpen(childNodes);
            }
            this.opened = true;           
        }
        public void Open(Credentials credentials)
        {
            // This function shouldn't be called.
            throw new NotImplementedException();
        }

        protected virtual IEnumerable<INode> GetChildNodes()
        {
            // Asks the owning tree, cast to IObjectBrowseTree, for the children of this node's id
            // with no credentials. Derived classes can override it.
            return ((IObjectBrowseTree)this.Tree).GetChildNodes(this.Id, null);
        }

        private void NotifyAboutOpen(IEnumerable<INode> childNodes)
        {
            // Without a tree no event is raised, although the children are still added.
            if (this.Tree != null)
            {
                BrowseTreeEventArgs args = new BrowseTreeEventArgs();
                foreach (INode childNode in childNodes)
                {
                    args.IncludeAddedNode(childNode);
                }
                this.Tree.NotifyOnChanged(this, args);
            }
        }

        public void OpenMore(IExpandableNode more)
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
            // Only the opened flag is cleared. The loaded children stay, so the next Open does not
            // fetch them again.
            this.opened = false;
        }
    }
}
